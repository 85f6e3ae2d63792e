namespace System.Windows.Forms
{
    public delegate void ItemCheckedEventHandler(object sender, ItemCheckedEventArgs e);

    /// <summary>
    /// The list view item whose check state changed.
    /// </summary>
    public class ItemCheckedEventArgs : EventArgs
    {
        public ListViewItem Item { get; }

        public ItemCheckedEventArgs(ListViewItem item)
        {
            Item = item;
        }
    }
}
