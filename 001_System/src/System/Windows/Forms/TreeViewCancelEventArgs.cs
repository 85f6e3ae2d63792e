namespace System.Windows.Forms
{
    public delegate void TreeViewCancelEventHandler(object sender, TreeViewCancelEventArgs e);

    /// <summary>
    /// The tree node an event is about; setting Cancel stops the change.
    /// </summary>
    public class TreeViewCancelEventArgs : ComponentModel.CancelEventArgs
    {
        public TreeNode Node { get; }

        public TreeViewAction Action { get; }

        public TreeViewCancelEventArgs(TreeNode node, bool cancel, TreeViewAction action) : base(cancel)
        {
            Node = node;
            Action = action;
        }
    }
}
