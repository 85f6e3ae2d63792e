namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how list view column headers behave. Clickable is the first member, so a new
    /// list view's HeaderStyle reads Clickable, as in Forms.
    /// </summary>
    public enum ColumnHeaderStyle
    {
        Clickable,
        Nonclickable,
        None
    }
}
