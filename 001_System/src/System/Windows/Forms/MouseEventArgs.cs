namespace System.Windows.Forms
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    /// <summary>
    /// Mouse data in device pixels, relative to the control.
    /// </summary>
    public class MouseEventArgs : EventArgs
    {
        public MouseButtons Button { get; }

        public int Clicks { get; }

        public int X { get; }

        public int Y { get; }

        public MouseEventArgs(MouseButtons button, int clicks, int x, int y)
        {
            Button = button;
            Clicks = clicks;
            X = x;
            Y = y;
        }

        /// <summary>
        /// A new Point is made from X and Y on each read, in the same device pixels.
        /// </summary>
        public Drawing.Point Location => new Drawing.Point(X, Y);
    }
}
