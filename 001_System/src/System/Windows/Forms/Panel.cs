using System.Drawing;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a container control with three-dimensional border.
  /// </summary>
  public partial class Panel : ContainerControl
  {
		/// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"></see> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      // The border is drawn inside the bounds: a 100×50 panel gets a 0,0,99,49 rectangle, so the
      // right and bottom lines fall on the last pixel column and row.
      if (BorderStyle != BorderStyle.None) 
        ControlPaintExt.DrawVisualStyleBorder(this, e.Graphics, new Rectangle(0, 0, Width - 1, Height - 1));
    }
  }
}
