using System.Windows.Data;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a column header. 
  /// </summary>
  public partial class ColumnHeader
  {
    private ListView owner;

    internal System.Windows.Controls.GridViewColumn column { get; }

    /// <summary>
    /// Gets or sets the text displayed in the column header.
    /// </summary>
    public string Text
    {
      get { return column.Header?.ToString(); }
      set { column.Header = value; }
    }

    /// <summary>
    /// Gets or sets the width of the column.
    /// </summary>
    public int Width
    {
      // Converts between device pixels and control units through the owner's DpiScale, using scale
      // 1 while there is no owner. Example: at DpiScale 1.25, Width = 100 stores 80 and reads back
      // 100. A value set before the column is added is stored unscaled.
      get { return (int)(column.Width * (owner != null ? owner.DpiScale : 1)); }
      set { column.Width = value / (owner != null ? owner.DpiScale : 1); }
    }

    internal void SetOwner(ListView owner)
    {
      this.owner = owner;
    }

    /// <summary>
    /// columnIndex is fixed when the column is added. The first column shows the item with the
    /// list view's item template: its image (PART_Image), its text (PART_TextBlock) and the box
    /// that edits the label.
    /// </summary>
    internal void SetBinding(int columnIndex)
    {
      if (columnIndex == 0)
        column.CellTemplate = (DataTemplate)owner.control.Resources["ItemTemplate"];
      else
        column.DisplayMemberBinding = new Binding($"SubItems[{ columnIndex }].Text");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:System.Windows.Forms.ColumnHeader"></see> class.
    /// </summary>
    public ColumnHeader()
    {
      column = new System.Windows.Controls.GridViewColumn();
    }
  }
}
