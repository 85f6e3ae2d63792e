namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies what a tool strip item shows.
    /// </summary>
    public enum ToolStripItemDisplayStyle
    {
        None,
        Text,
        Image,
        ImageAndText
    }
}
