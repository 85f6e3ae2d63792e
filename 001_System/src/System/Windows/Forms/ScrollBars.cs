namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies which scroll bars a text box shows.
    /// </summary>
    public enum ScrollBars
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
