namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how list view items are aligned.
    /// </summary>
    public enum ListViewAlignment
    {
        Default,
        Left,
        Top,
        SnapToGrid
    }
}
