namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies whether the items of a list are drawn by the system or by the owner.
    /// </summary>
    public enum DrawMode
    {
        Normal,
        OwnerDrawFixed,
        OwnerDrawVariable
    }
}
