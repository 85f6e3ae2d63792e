namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the action that raised a tab control event.
    /// </summary>
    public enum TabControlAction
    {
        Selecting
    }
}
