/*
 * Presents an owner control's Controls list as a typed item collection. Add and Insert also record
 * the owner as each item's OwnerItem (null when the owner is not a ToolStripItem), clear its
 * cached image and apply the strip's renderer. This lets an item pick up images and styles from
 * its new place; removal only detaches it.
 */
using System.Collections;

namespace System.Windows.Forms
{
  public class ToolStripItemCollection : WrappedCollection
  {
    private Control owner;

    internal ToolStripItemCollection(Control owner)
    {
      this.owner = owner;
    }

    protected override IList InnerList => owner.Controls;

    /// <summary>
    /// Returns null for a control that is not a ToolStripItem.
    /// </summary>
    public ToolStripItem this[int index] => owner.Controls[index] as ToolStripItem;

    public int Add(ToolStripItem item)
    {
      var result = owner.Controls.Add(item);
      item.SetOwnerItem(owner as ToolStripItem);
      item.ResetImage();
      item.ApplyStyle();
      return result;
    }

    public void AddRange(ToolStripItem[] items)
    {
      foreach (var item in items)
        this.Add(item);
    }

    public void Insert(int index, ToolStripItem item)
    {
      owner.Controls.Insert(index, item);
      item.SetOwnerItem(owner as ToolStripItem);
      item.ResetImage();
      item.ApplyStyle();
    }

    public int IndexOf(ToolStripItem item)
    {
      return owner.Controls.IndexOf(item);
    }

    public void Clear()
    {
      owner.Controls.Clear();
    }

    public bool Contains(ToolStripItem item)
    {
      return owner.Controls.Contains(item);
    }

    public void Remove(ToolStripItem item)
    {
      owner.Controls.Remove(item);
    }

    public void RemoveAt(int index)
    {
      owner.Controls.RemoveAt(index);
    }
  }
}
