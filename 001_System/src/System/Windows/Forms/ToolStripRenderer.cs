namespace System.Windows.Forms
{
    /// <summary>
    /// Base of the renderers a tool strip takes; only a ToolStripProfessionalRenderer supplies
    /// colours.
    /// </summary>
    public class ToolStripRenderer
    {
    }
}
