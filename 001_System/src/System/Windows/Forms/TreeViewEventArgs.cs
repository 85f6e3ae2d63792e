namespace System.Windows.Forms
{
    public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);

    /// <summary>
    /// The tree node an event is about.
    /// </summary>
    public class TreeViewEventArgs : EventArgs
    {
        public TreeNode Node { get; }

        public TreeViewEventArgs(TreeNode node)
        {
            Node = node;
        }
    }
}
