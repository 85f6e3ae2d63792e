namespace System.Windows.Forms
{
    public delegate void NodeLabelEditEventHandler(object sender, NodeLabelEditEventArgs e);

    /// <summary>
    /// A tree node label edit; a null Label means the edit was cancelled.
    /// </summary>
    public class NodeLabelEditEventArgs : EventArgs
    {
        public TreeNode Node { get; }

        public string Label { get; }

        public bool CancelEdit { get; set; }

        public NodeLabelEditEventArgs(TreeNode node, string label)
        {
            Node = node;
            Label = label;
        }

        public NodeLabelEditEventArgs(TreeNode node) : this(node, null)
        {
        }
    }
}
