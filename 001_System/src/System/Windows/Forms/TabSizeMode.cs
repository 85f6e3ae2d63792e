namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how the tabs of a tab control are sized.
    /// </summary>
    public enum TabSizeMode
    {
        Normal,
        FillToRight,
        Fixed
    }
}
