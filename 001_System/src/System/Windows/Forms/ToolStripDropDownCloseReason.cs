namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies why a drop-down closed.
    /// </summary>
    public enum ToolStripDropDownCloseReason
    {
        AppFocusChange,
        AppClicked,
        ItemClicked,
        Keyboard,
        CloseCalled
    }
}
