namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a group in a ListView.
  /// </summary>
  public partial class ListViewGroup
  {
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the header text for a ListViewGroup.
    /// </summary>
    public string Header { get; set; }

    /// <summary>
    /// Returns Header, so anything showing the group object as text shows its header.
    /// </summary>
    public override string ToString() => Header;
  }
}
