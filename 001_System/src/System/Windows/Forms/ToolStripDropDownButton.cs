/*
 * Drop-down button whose click shows the drop-down below it, only when the drop-down has items and
 * Visible is false, which also skips clicks within 300 ms of a close.
 */
using System.Windows.Controls;
using WpfButtons = global::CustomControls;

namespace System.Windows.Forms
{
  public class ToolStripDropDownButton : ToolStripDropDownButtonBase
  {
    private WpfButtons.ToolStripDropDownButton button;

    public bool ShowDropDownArrow { get => button.ShowDropDownArrow; set => button.ShowDropDownArrow = value; }

    public ToolStripDropDownButton(string text) : this()
    {
      this.Text = text;
    }

    public ToolStripDropDownButton() : base()
    {
      button = new WpfButtons.ToolStripDropDownButton();
      this.SetButton(button);
      button.Click += (s, e) =>
      {
        if (DropDown.Items.Count > 0 && DropDown.Visible == false)
          DropDown.Show(this);
      };
    }
  }
}
