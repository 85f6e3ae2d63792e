namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how the tabs of a tab control look.
    /// </summary>
    public enum TabAppearance
    {
        Normal,
        Buttons,
        FlatButtons
    }
}
