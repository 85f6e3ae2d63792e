namespace System.Windows.Forms
{
    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

    /// <summary>
    /// The new value of a scroll bar and its direction.
    /// </summary>
    public class ScrollEventArgs : EventArgs
    {
        public int NewValue { get; }

        public bool Horizontal { get; }

        public ScrollEventArgs(int newValue, bool horizontal)
        {
            NewValue = newValue;
            Horizontal = horizontal;
        }
    }
}
