namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the horizontal alignment of text.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Right,
        Center
    }
}
