namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies how a picture box shows its image.
    /// </summary>
    public enum PictureBoxSizeMode
    {
        Normal,
        StretchImage,
        AutoSize,
        CenterImage,
        Zoom
    }
}
