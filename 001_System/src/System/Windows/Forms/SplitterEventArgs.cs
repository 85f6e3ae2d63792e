namespace System.Windows.Forms
{
    public delegate void SplitterEventHandler(object sender, SplitterEventArgs e);

    /// <summary>
    /// The mouse position and the split position of a splitter.
    /// </summary>
    public class SplitterEventArgs : EventArgs
    {
        public int X { get; }

        public int Y { get; }

        public int SplitX { get; }

        public int SplitY { get; }

        public SplitterEventArgs(int x, int y, int splitX, int splitY)
        {
            X = x;
            Y = y;
            SplitX = splitX;
            SplitY = splitY;
        }
    }
}
