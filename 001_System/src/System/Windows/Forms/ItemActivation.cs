namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how the user activates list view items.
    /// </summary>
    public enum ItemActivation
    {
        Standard,
        OneClick,
        TwoClick
    }
}
