namespace System.Windows.Forms
{
    /// <summary>
    /// A range of dates selected in a month calendar.
    /// </summary>
    public class SelectionRange
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public SelectionRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }
    }
}
