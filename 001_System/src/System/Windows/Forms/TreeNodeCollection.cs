using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// The child nodes of a node, or the root nodes of a tree when the parent is null. It is the
    /// WPF tree's items source, so adds and removes show at once.
    /// </summary>
    public class TreeNodeCollection : BindingList<TreeNode>
    {
        private readonly TreeNode parent;
        private TreeView owner;

        internal TreeNodeCollection(TreeNode parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Gives every node below, at any depth, the tree that owns it.
        /// </summary>
        internal void SetOwner(TreeView owner)
        {
            this.owner = owner;
            foreach (TreeNode node in this)
                node.SetOwner(owner);
        }

        protected override void InsertItem(int index, TreeNode item)
        {
            item.SetParent(parent);
            item.SetOwner(owner);
            base.InsertItem(index, item);
        }
    }
}
