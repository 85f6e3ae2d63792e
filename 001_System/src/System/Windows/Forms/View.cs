namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how list view items are shown.
    /// </summary>
    public enum View
    {
        LargeIcon,
        Details,
        SmallIcon,
        List,
        Tile
    }
}
