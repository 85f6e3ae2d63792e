using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Painting helpers for owner-painted controls.
    /// </summary>
    public static class ControlPaintExt
    {
        /// <summary>
        /// Draws a one-pixel border around the rectangle in the system's border colour, lighter
        /// when the control is disabled.
        /// </summary>
        public static void DrawVisualStyleBorder(Control control, Graphics graphics, Rectangle bounds)
        {
            using (var pen = new Pen(control.Enabled ? Drawing.SystemColors.ControlDark : Drawing.SystemColors.ControlLight))
                graphics.DrawRectangle(pen, bounds);
        }
    }
}
