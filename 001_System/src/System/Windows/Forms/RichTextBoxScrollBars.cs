namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies which scroll bars a rich text box shows.
    /// </summary>
    public enum RichTextBoxScrollBars
    {
        None,
        Horizontal,
        Vertical,
        Both,
        ForcedHorizontal,
        ForcedVertical,
        ForcedBoth
    }
}
