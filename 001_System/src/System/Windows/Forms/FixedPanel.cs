namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies which split container panel keeps its size when the container is resized.
    /// </summary>
    public enum FixedPanel
    {
        None,
        Panel1,
        Panel2
    }
}
