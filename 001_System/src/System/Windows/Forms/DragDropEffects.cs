namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the effects of a drag-and-drop operation; the values match System.Windows.DragDropEffects.
    /// </summary>
    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4,
        Scroll = unchecked((int)0x80000000),
        All = Copy | Move | Scroll
    }
}
