/*
 * Text entry item that passes text, input options, length limit and read-only state straight to a
 * WPF text box. It raises TextChanged from the box's changes and takes its colors from the
 * renderer's text box and combo box brushes.
 */
using System.Windows.Controls;
using WpfButtons = global::CustomControls;
using WpfControls = System.Windows;

namespace System.Windows.Forms
{
  public class ToolStripTextBox : ToolStripItem
  {
    private WpfButtons.ToolStripTextBox textbox;
    /// <summary>
    /// Kept separately because the WPF property holds only the mapped value.
    /// </summary>
    private HorizontalAlignment textBoxTextAlign;

    public override string Text { get => textbox.Text; set => textbox.Text = value; }

    public bool AcceptsReturn { get => textbox.AcceptsReturn; set => textbox.AcceptsReturn = value; }

    public bool AcceptsTab { get => textbox.AcceptsTab; set => textbox.AcceptsTab = value; }

    public bool ReadOnly { get => textbox.IsReadOnly; set => textbox.IsReadOnly = value; }

    public HorizontalAlignment TextBoxTextAlign
    {
      get => textBoxTextAlign;
      set
      {
        textBoxTextAlign = value;
        // Center and Right map to their WPF values; every other value, Left included, becomes
        // Left.
        textbox.HorizontalContentAlignment = value == HorizontalAlignment.Center
          ? WpfControls.HorizontalAlignment.Center
          : value == HorizontalAlignment.Right ? WpfControls.HorizontalAlignment.Right : WpfControls.HorizontalAlignment.Left;
      }
    }

    public int MaxLength { get => textbox.MaxLength; set => textbox.MaxLength = value; }

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      textbox.Resources["TextBox.ControlText"] = r.Foreground;
      textbox.Resources["TextBox.Static.Background"] = r.TextBoxStaticBackground;
      textbox.Resources["TextBox.Static.Border"] = r.ComboBoxStaticBorder;
      textbox.Resources["TextBox.MouseOver.Border"] = r.ComboBoxMouseOverBorder;
      textbox.Resources["TextBox.Disabled.Border"] = r.ComboBoxDisabledBorder;
    }

    public ToolStripTextBox() : base()
    {
      textbox = new WpfButtons.ToolStripTextBox();
      this.SetControl(textbox);
      textbox.VerticalAlignment = WpfControls.VerticalAlignment.Center;
      textbox.TextChanged += (s, e) => OnTextChanged(e);
      // This switches off the AutoSize that the base constructor turned on.
      this.AutoSize = false;
    }
  }
}
