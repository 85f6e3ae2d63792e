namespace System.Windows.Forms
{
    public delegate void ColumnClickEventHandler(object sender, ColumnClickEventArgs e);

    /// <summary>
    /// The index of the clicked column.
    /// </summary>
    public class ColumnClickEventArgs : EventArgs
    {
        public int Column { get; }

        public ColumnClickEventArgs(int column)
        {
            Column = column;
        }
    }
}
