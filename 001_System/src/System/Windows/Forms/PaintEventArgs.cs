namespace System.Windows.Forms
{
    public delegate void PaintEventHandler(object sender, PaintEventArgs e);

    /// <summary>
    /// The graphics to paint a control with.
    /// </summary>
    public class PaintEventArgs : EventArgs
    {
        public Drawing.Graphics Graphics { get; }

        public PaintEventArgs(Drawing.Graphics graphics)
        {
            Graphics = graphics;
        }
    }
}
