namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies whether a tool strip shows its move grip.
    /// </summary>
    public enum ToolStripGripStyle
    {
        Hidden,
        Visible
    }
}
