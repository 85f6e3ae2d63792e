/*
 * Shared base for buttons that own a drop-down. The constructor creates a ContextMenuStrip as
 * DropDown and forwards its opening, opened, closed and item-clicked events to this item's
 * drop-down events, mirroring the open state on the WPF button. A subclass must call SetButton
 * with its WPF button before any member that uses button runs. Font and renderer changes are
 * pushed to the drop-down as well as the button.
 */
using System.Windows.Controls;
using WpfButtons = global::CustomControls;

namespace System.Windows.Forms
{
  public class ToolStripDropDownButtonBase : ToolStripDropDownItem
  {
    private WpfButtons.DropDownButtonBase button;

    public ToolStripDropDown DropDown { get; set; }

    /// <summary>
    /// Items live in the drop-down strip, not in the collection that the base constructor creates.
    /// </summary>
    public override ToolStripItemCollection DropDownItems => DropDown.Items;

    public override Drawing.Size ImageSize
    {
      get => new Drawing.Size((int)button.ImageWidth, (int)button.ImageHeight);

      set
      {
        button.ImageWidth = value.Width;
        button.ImageHeight = value.Height;
      }
    }

    public bool Vertical { get => button.IsVertical; set => button.IsVertical = value; }

    public bool IsDropDownOpen { get => button.IsDropDownOpen; set => button.IsDropDownOpen = value; }

    protected void SetButton(WpfButtons.DropDownButtonBase button)
    {
      this.button = button;
      this.SetControl(button);
      button.VerticalAlignment = VerticalAlignment.Stretch;
    }

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      DropDown.Font = this.Font;
    }

    public override void ApplyStyle(ToolStripProfessionalRenderer r)
    {
      button.Foreground = r.Foreground;
      button.Resources["Button.Static.Background"] = r.ButtonStaticBackground;
      button.Resources["Button.Static.Border"] = r.ButtonStaticBorder;
      button.Resources["Button.MouseOver.Background"] = r.ButtonMouseOverBackground;
      button.Resources["Button.MouseOver.Border"] = r.ButtonMouseOverBorder;
      button.Resources["Button.Arrow.Background"] = r.ButtonArrowBackground;
      DropDown.Renderer = r;
      // In a vertical strip, a 3-unit bottom margin separates buttons stacked above one another.
      if (Parent?.Vertical ?? false)
        button.Margin = new Thickness(0, 0, 0, 3);
    }

    internal override void ResetImage()
    {
      base.ResetImage();
      button.Image = ImageSource;
    }

    protected override void UpdateText()
    {
      base.UpdateText();
      // button is still null when this class's constructor sets DisplayStyle, because SetButton is
      // called only later, from the subclass constructor.
      if (button != null)
        button.Text = DisplayStyle == ToolStripItemDisplayStyle.None || DisplayStyle == ToolStripItemDisplayStyle.Image ? string.Empty : Text;
    }

    public ToolStripDropDownButtonBase() : base()
    {
      DropDown = new ContextMenuStrip();
      DropDown.Opening += (s, e) =>
      {
        this.OnDropDownOpening(e);
      };

      DropDown.Opened += (s, e) =>
      {
        this.OnDropDownOpened(e);
        this.IsDropDownOpen = true;
      };

      DropDown.Closed += (s, e) =>
      {
        this.OnDropDownClosed(e);
        this.IsDropDownOpen = false;
      };

      (DropDown as ContextMenuStrip).ItemClicked += (s, e) =>
      {
        this.OnDropDownItemClicked(e);
      };
      DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
    }
  }
}
