namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the action that raised a tree view event.
    /// </summary>
    public enum TreeViewAction
    {
        Unknown,
        ByKeyboard,
        ByMouse,
        Collapse,
        Expand
    }
}
