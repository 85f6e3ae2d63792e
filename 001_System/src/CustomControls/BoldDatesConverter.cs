using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace CustomControls
{
    /// <summary>
    /// Bold for a day that is in the dates, has the day of month of a monthly date or the month
    /// and day of an annual date; the values are the day, the dates, the monthly dates and the
    /// annual dates.
    /// </summary>
    public class BoldDatesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(values[0] is DateTime day))
                return FontWeights.Normal;
            var bold = values[1] is DateTime[] dates && dates.Any(d => d.Date == day.Date) ||
                values[2] is DateTime[] monthly && monthly.Any(d => d.Day == day.Day) ||
                values[3] is DateTime[] annual && annual.Any(d => d.Month == day.Month && d.Day == day.Day);
            return bold ? FontWeights.Bold : FontWeights.Normal;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
