/*
 * Extends DatePicker so that a date can carry a time of day and can be shown or typed through a
 * custom format string, exposed as FormattedValue. Whenever the selected date or the format
 * changes, PropertyChanged is raised for FormattedValue so that text bindings refresh. The
 * calendar supplies only the day, and the time part comes from the last value set through Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for DateTimePicker.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class DateTimePicker : DatePicker, INotifyPropertyChanged
    {
        #region Fields
        public static readonly DependencyProperty CustomFormatProperty =
            DependencyProperty.Register("CustomFormat", typeof(string), typeof(DateTimePicker), new UIPropertyMetadata(""));
        /// <summary>
        /// Holds the last full value set through Value. Its time of day is kept even after the user
        /// picks another day in the calendar.
        /// </summary>
        private DateTime? _value;
        #endregion

        #region Properties
        public string CustomFormat
        {
            get { return (string)GetValue(CustomFormatProperty); }
            set { SetValue(CustomFormatProperty, value); }
        }
        #endregion

        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Internal Properties
        internal DateTime? Value
        {
            get
            {
                return SelectedDate;
            }
            set
            {
                // Stored before SelectedDate is set, because setting SelectedDate raises the
                // FormattedValue notification and readers must already see the new time.
                _value = value;
                SelectedDate = value;
            }
        }
        #endregion

        #region Public Properties
        public string FormattedValue
        {
            get
            {
                if (!SelectedDate.HasValue) return null;

                DateTime d = SelectedDate.Value;
                if (_value.HasValue)
                {
                    DateTime t = _value.Value;
                    // Joins the day from the picker with the time from _value. A day picked in the
                    // calendar after Value was set at 14:30 is shown at 14:30.
                    d = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second, t.Millisecond);
                }

                return d.ToString(CustomFormat);
            }
            set
            {
                // ParseExact uses the current culture and throws when the text does not match
                // CustomFormat exactly, so Value stays unchanged on bad input.
                Value = DateTime.ParseExact(value, CustomFormat, System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        #endregion

        #region Protected Methods
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Both properties change the shown text, so both are matched here by name.
            if (e.Property.Name == "SelectedDate" || e.Property.Name == "CustomFormat")
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FormattedValue"));
            }
        }
        #endregion

        public DateTimePicker()
        {
            InitializeComponent();
            Padding = new Thickness(2, 2, 0, 3);
        }
    }
}
