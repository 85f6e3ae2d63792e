/*
 * Adds three date-array dependency properties to the WPF calendar. Each defaults to an empty
 * array, so reading one gives an array rather than null until a value is set.
 */
using System;
using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// A calendar that shows in bold the days in Dates, the days of the month in MonthDates and
    /// the days of the year in AnnualDates.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class Calendar : System.Windows.Controls.Calendar
    {
        /// <summary>
        /// Only the month and day of each entry count, as in BoldDatesConverter's annual test, so
        /// 29 February marks a day only in leap years.
        /// </summary>
        public static readonly DependencyProperty AnnualDatesProperty =
            DependencyProperty.Register("AnnualDates", typeof(DateTime[]), typeof(Calendar), new PropertyMetadata(new DateTime[0]));

        /// <summary>
        /// Only the day of the month counts, so an entry on the 31st marks no day in a 30-day
        /// month.
        /// </summary>
        public static readonly DependencyProperty MonthDatesProperty =
            DependencyProperty.Register("MonthDates", typeof(DateTime[]), typeof(Calendar), new PropertyMetadata(new DateTime[0]));

        /// <summary>
        /// Entries are matched by their Date, so any time of day on them is ignored.
        /// </summary>
        public static readonly DependencyProperty DatesProperty =
            DependencyProperty.Register("Dates", typeof(DateTime[]), typeof(Calendar), new PropertyMetadata(new DateTime[0]));

        public DateTime[] AnnualDates
        {
            get { return (DateTime[])GetValue(AnnualDatesProperty); }
            set { SetValue(AnnualDatesProperty, value); }
        }

        public DateTime[] MonthDates
        {
            get { return (DateTime[])GetValue(MonthDatesProperty); }
            set { SetValue(MonthDatesProperty, value); }
        }

        public DateTime[] Dates
        {
            get { return (DateTime[])GetValue(DatesProperty); }
            set { SetValue(DatesProperty, value); }
        }

        public Calendar()
        {
            InitializeComponent();
        }
    }
}
