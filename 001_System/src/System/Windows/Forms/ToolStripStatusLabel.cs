/*
 * Status bar label colored with the renderer's status bar foreground. Turning Spring on switches
 * AutoSize off; turning it off leaves AutoSize as it is.
 */
using System.Windows.Controls;
using WpfButtons = global::CustomControls;

namespace System.Windows.Forms
{
  public class ToolStripStatusLabel : ToolStripLabel
  {
    private bool spring;

    public bool Spring
    {
      get => spring; set
      {
        spring = value;
        if (value)
          this.AutoSize = false;
      }
    }

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      label.Foreground = r.StatusBarForeground;
    }

    public ToolStripStatusLabel() : base()
    {
    }

    public ToolStripStatusLabel(Drawing.Image image) : this()
    {
      this.Image = image;
    }
  }
}
