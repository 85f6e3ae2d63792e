namespace System.Windows.Forms
{
    public delegate void TreeNodeMouseClickEventHandler(object sender, TreeNodeMouseClickEventArgs e);

    /// <summary>
    /// A mouse click on a tree node, in device pixels.
    /// </summary>
    public class TreeNodeMouseClickEventArgs : MouseEventArgs
    {
        public TreeNode Node { get; }

        public TreeNodeMouseClickEventArgs(TreeNode node, MouseButtons button, int clicks, int x, int y) : base(button, clicks, x, y)
        {
            Node = node;
        }
    }
}
