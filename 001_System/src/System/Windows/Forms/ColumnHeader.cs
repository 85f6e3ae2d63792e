using System.Windows.Data;
using System.Windows.Markup;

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
    /// columnIndex is fixed when the column is added.
    /// </summary>
    internal void SetBinding(int columnIndex)
    {
      if (columnIndex == 0)
        column.CellTemplate = cellTemplate;
      else
        column.DisplayMemberBinding = new Binding($"SubItems[{ columnIndex }].Text");
    }

    /// <summary>
    /// Parsed once and shared by every first column. ItemHitTest finds the text by the
    /// PART_TextBlock name.
    /// </summary>
    static DataTemplate cellTemplate = (DataTemplate)XamlReader.Parse(
      @"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>
	<StackPanel Orientation=""Horizontal"" Margin=""2,1,2,1"">
	<Image Source=""{Binding ImageSource}"" Width=""{Binding ImageSourceWidth}"" Height=""{Binding ImageSourceHeight}"" Margin=""0,0,4,0""/>
	<TextBlock x:Name=""PART_TextBlock"" Text=""{Binding SubItems[0].Text}"" VerticalAlignment=""Center""/>
	</StackPanel>
	</DataTemplate>"
);

    /// <summary>
    /// Initializes a new instance of the <see cref="T:System.Windows.Forms.ColumnHeader"></see> class.
    /// </summary>
    public ColumnHeader()
    {
      column = new System.Windows.Controls.GridViewColumn();
    }
  }
}
