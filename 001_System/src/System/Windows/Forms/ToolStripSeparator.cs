/*
 * Separator item that stretches within a 4-unit margin and takes its color from the renderer's
 * SeparatorDark.
 */
using System.Windows.Controls;
using WpfControls = System.Windows;

namespace System.Windows.Forms
{
  public class ToolStripSeparator : ToolStripItem
  {
    private Separator separator;

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      separator.Background = r.SeparatorDark;
    }

    public ToolStripSeparator(bool vertical = false)
    {
      separator = new Separator();
      this.SetControl(separator);

      separator.HorizontalAlignment = WpfControls.HorizontalAlignment.Stretch;
      separator.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
      separator.Margin = new Thickness(4);
      // A vertical separator uses the WPF ToolBar separator style, looked up in the application
      // resources.
      if (vertical)
        separator.Style = Windows.Application.Current.FindResource(System.Windows.Controls.ToolBar.SeparatorStyleKey) as Style;
    }
  }
}
