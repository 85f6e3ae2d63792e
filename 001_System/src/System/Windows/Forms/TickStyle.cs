namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies where a track bar draws its ticks; the values match TickPlacement.
    /// </summary>
    public enum TickStyle
    {
        None,
        TopLeft,
        BottomRight,
        Both
    }
}
