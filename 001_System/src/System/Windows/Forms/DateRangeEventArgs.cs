namespace System.Windows.Forms
{
    public delegate void DateRangeEventHandler(object sender, DateRangeEventArgs e);

    /// <summary>
    /// The first and last date of a selected range.
    /// </summary>
    public class DateRangeEventArgs : EventArgs
    {
        public DateTime Start { get; }

        public DateTime End { get; }

        public DateRangeEventArgs(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }
    }
}
