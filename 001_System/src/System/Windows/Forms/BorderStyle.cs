namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the border style for a control.
    /// </summary>
    public enum BorderStyle
    {
        None,
        FixedSingle,
        Fixed3D
    }
}
