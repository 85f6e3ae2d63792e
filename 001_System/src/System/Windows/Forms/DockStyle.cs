namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies which edge of the parent a control is docked to; None (0) means not docked.
    /// </summary>
    public enum DockStyle
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }
}
