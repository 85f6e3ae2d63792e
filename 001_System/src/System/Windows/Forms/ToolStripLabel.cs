/*
 * Text label whose text, image and foreground are held by a WPF label; the constructor aligns its
 * content to the middle left.
 */
using WpfButtons = global::CustomControls;

namespace System.Windows.Forms
{
  public class ToolStripLabel : ToolStripItem
  {
    internal WpfButtons.ToolStripLabel label { get; private set; }

    /// <summary>
    /// Text bypasses the base storage, so the base setter's UpdateText and auto-size reset do not
    /// run.
    /// </summary>
    public override string Text { get => label.Text; set => label.Text = value; }

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      label.Foreground = r.Foreground;
    }

    internal override void ResetImage()
    {
      base.ResetImage();
      label.Image = ImageSource;
    }

    public ToolStripLabel() : base()
    {
      label = new WpfButtons.ToolStripLabel();
      this.SetControl(label);
      label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      this.TextAlign = Drawing.ContentAlignment.MiddleLeft;
    }
  }
}
