namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies whether a tool strip item's image is scaled.
    /// </summary>
    public enum ToolStripItemImageScaling
    {
        None,
        SizeToFit
    }
}
