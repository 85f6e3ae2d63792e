namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies text alignment; the values match System.Windows.TextAlignment.
    /// </summary>
    public enum TextAlign
    {
        Left,
        Right,
        Center,
        Justify
    }
}
