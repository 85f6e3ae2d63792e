namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies the orientation; the values match System.Windows.Controls.Orientation.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
