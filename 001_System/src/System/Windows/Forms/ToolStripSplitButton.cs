/*
 * The main part raises ButtonClick; the arrow part shows the drop-down below the button whenever
 * Visible is false, even when the drop-down has no items.
 */
using System.Windows.Controls;
using WpfButtons = global::CustomControls;

namespace System.Windows.Forms
{
  public class ToolStripSplitButton : ToolStripDropDownButtonBase
  {
    private WpfButtons.ToolStripSplitButton button;

    public event EventHandler ButtonClick;

    protected virtual void OnButtonClick(EventArgs e)
    {
      ButtonClick?.Invoke(this, e);
    }

    public ToolStripSplitButton() : base()
    {
      button = new WpfButtons.ToolStripSplitButton();
      this.SetButton(button);
      button.Click += (s, e) =>
      {
        OnButtonClick(EventArgs.Empty);
      };


      button.SplitButtonClick += (s, e) =>
      {
        if (DropDown.Visible == false)
          DropDown.Show(this);
      };
    }
  }
}
