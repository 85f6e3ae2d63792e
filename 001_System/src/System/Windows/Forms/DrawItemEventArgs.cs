namespace System.Windows.Forms
{
    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

    /// <summary>
    /// What an owner-draw handler paints: the graphics, font, bounds in pixels, item index and state.
    /// </summary>
    public class DrawItemEventArgs : EventArgs
    {
        public Drawing.Graphics Graphics { get; }

        public Drawing.Font Font { get; }

        public Drawing.Rectangle Bounds { get; }

        public int Index { get; }

        public DrawItemState State { get; }

        public DrawItemEventArgs(Drawing.Graphics graphics, Drawing.Font font, Drawing.Rectangle rect, int index, DrawItemState state)
        {
            Graphics = graphics;
            Font = font;
            Bounds = rect;
            Index = index;
            State = state;
        }
    }
}
