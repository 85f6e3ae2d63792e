namespace System.Windows.Forms
{
    public delegate void MeasureItemEventHandler(object sender, MeasureItemEventArgs e);

    /// <summary>
    /// An owner-draw item to measure; a handler sets ItemHeight in pixels.
    /// </summary>
    public class MeasureItemEventArgs : EventArgs
    {
        public Drawing.Graphics Graphics { get; }

        public int Index { get; }

        public int ItemHeight { get; set; }

        public MeasureItemEventArgs(Drawing.Graphics graphics, int index, int itemHeight)
        {
            Graphics = graphics;
            Index = index;
            ItemHeight = itemHeight;
        }
    }
}
