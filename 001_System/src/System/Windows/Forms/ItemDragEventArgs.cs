namespace System.Windows.Forms
{
    public delegate void ItemDragEventHandler(object sender, ItemDragEventArgs e);

    /// <summary>
    /// The item being dragged and the mouse button that drags it.
    /// </summary>
    public class ItemDragEventArgs : EventArgs
    {
        public MouseButtons Button { get; }

        public object Item { get; }

        public ItemDragEventArgs(MouseButtons button, object item)
        {
            Button = button;
            Item = item;
        }
    }
}
