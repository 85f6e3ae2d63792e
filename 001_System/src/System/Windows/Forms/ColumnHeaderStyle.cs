namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how list view column headers behave.
    /// </summary>
    public enum ColumnHeaderStyle
    {
        None,
        Nonclickable,
        Clickable
    }
}
