namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the state of an item that is being drawn.
    /// </summary>
    [Flags]
    public enum DrawItemState
    {
        Selected = 0x0001,
        Disabled = 0x0004,
        Default = 0x0020,
        HotLight = 0x0040,
        ComboBoxEdit = 0x1000
    }
}
