namespace System.Windows.Forms
{
    public delegate void ToolStripItemClickedEventHandler(object sender, ToolStripItemClickedEventArgs e);

    /// <summary>
    /// The item clicked in a drop-down.
    /// </summary>
    public class ToolStripItemClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only: the item is kept as passed to the constructor, null included.
        /// </summary>
        public ToolStripItem ClickedItem { get; }

        public ToolStripItemClickedEventArgs(ToolStripItem clickedItem)
        {
            ClickedItem = clickedItem;
        }
    }
}
