/*
 * Shows a tool strip's items in a WPF popup that is created on first use and placed at a screen
 * point, relative to a control, or below a control. Each Show method sets the placement and then
 * calls OpenPopup. OpenPopup closes a drop-down that is already open; otherwise it lets the
 * Opening event cancel before it sets IsOpen. The popup's Opened and Closed events, forwarded by
 * the private wrapper, raise this class's events and update isOpened and closedTicks, which
 * Visible reads. Child controls added to the strip go into the wrapper's stack panel.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace System.Windows.Forms
{
  public class ToolStripDropDown : ToolStrip
  {
    private IPopupWrapper popup;
    private bool isOpened;
    /// <summary>
    /// Tick count at the last close. Visible stays true for 300 ms after it, so the button click
    /// handlers, which check Visible before calling Show, do not reopen the drop-down within that
    /// window.
    /// </summary>
    private int closedTicks;
    internal IPopupWrapper Popup
    {
      // Created and wired on first access; every later access returns the same wrapper.
      get => popup ?? (popup = this.InitPopup());
    }

    public bool Visible => isOpened || (Environment.TickCount - closedTicks < 300);

    public event ComponentModel.CancelEventHandler Opening;
    public event EventHandler Opened;
    public event ToolStripDropDownClosedEventHandler Closed;

    protected virtual void OnOpening(ComponentModel.CancelEventArgs e)
    {
      Opening?.Invoke(this, e);
    }

    protected virtual void OnOpened(EventArgs e)
    {
      Opened?.Invoke(this, e);
    }

    protected virtual void OnClosed(ToolStripDropDownClosedEventArgs e)
    {
      Closed?.Invoke(this, e);
    }

    #region Internal Methods
    /// <summary>
    /// Overridable factory; InitPopup wires whatever it returns, so a replacement popup gets the
    /// same open and close tracking.
    /// </summary>
    internal virtual IPopupWrapper CreatePopup()
    {
      return new PopupWrapper(this);
    }

    private IPopupWrapper InitPopup()
    {
      var wrapper = this.CreatePopup();
      wrapper.Opened += (s, e) =>
      {
        OnOpened(e);
        isOpened = true;
      };

      wrapper.Closed += (s, e) =>
      {
        OnClosed(new ToolStripDropDownClosedEventArgs(ToolStripDropDownCloseReason.ItemClicked));
        isOpened = false;
        closedTicks = Environment.TickCount;
      };
      return wrapper;
    }

    private void OpenPopup()
    {
      // Showing a drop-down that is already open closes it, so repeated Show calls toggle it.
      if (isOpened)
      {
        Close();
        return;
      }
      // The DPI check runs before Opening is raised and before IsOpen is set.
      Popup.FixupDpi();
      var args = new ComponentModel.CancelEventArgs();
      OnOpening(args);
      if (!args.Cancel)
        Popup.IsOpen = true;
    }

    #endregion
    public void Show(int x, int y)
    {
      Popup.Placement = PlacementMode.Absolute;
      // Screen pixels become device-independent units: x = 300 at DpiScale 1.5 gives an offset of
      // 200.
      Popup.HorizontalOffset = x / this.DpiScale;
      Popup.VerticalOffset = y / this.DpiScale;
      this.OpenPopup();
    }

    public void Show(Drawing.Point screenLocation)
    {
      this.Show(screenLocation.X, screenLocation.Y);
    }

    public void Show(Control control, int x, int y)
    {
      x = (int)(x / control.DpiScale);
      y = (int)(y / control.DpiScale);
      Popup.Placement = PlacementMode.Relative;
      Popup.PlacementTarget = control.control;
      // In right-to-left layout the offset is measured back from the control's far edge: Width 200
      // at scale 1 with x = 50 gives 150.
      Popup.HorizontalOffset = control.control.FlowDirection == FlowDirection.RightToLeft ? (control.Width / control.DpiScale) - x : x;
      Popup.VerticalOffset = y;
      this.OpenPopup();
    }

    public void Show(Control control, Drawing.Point position)
    {
      this.Show(control, position.X, position.Y);
    }

    internal void Show(Control control)
    {
      Popup.Placement = PlacementMode.Bottom;
      Popup.PlacementTarget = control.control;
      this.OpenPopup();
    }

    public void Close()
    {
      if (isOpened)
      {
        Popup.IsOpen = false;
        this.isOpened = false;
      }
    }

    public void Close(ToolStripDropDownCloseReason reason)
    {
      Close();
    }

    /// <summary>
    /// Children live in the popup's panel, so adding the first child also creates the popup.
    /// </summary>
    internal override void AddChild(Control child)
    {
      Popup.AddChild(child);
    }

    internal override void RemoveChild(Control child)
    {
      Popup.RemoveChild(child);
    }

    internal override void SetChildIndex(Control child, int index)
    {
      Popup.SetChildIndex(child, index);
    }

    private class PopupWrapper : IPopupWrapper
    {
      private StackPanel panel;
      private Popup popup;
      private Border border;

      public event EventHandler Opened;
      public event EventHandler Closed;

      public bool IsOpen { get => popup.IsOpen; set => popup.IsOpen = value; }

      public PlacementMode Placement { get => popup.Placement; set => popup.Placement = value; }

      public UIElement PlacementTarget { get => popup.PlacementTarget; set => popup.PlacementTarget = value; }

      public double HorizontalOffset { get => popup.HorizontalOffset; set => popup.HorizontalOffset = value; }

      public double VerticalOffset { get => popup.VerticalOffset; set => popup.VerticalOffset = value; }

      public void AddChild(Control child)
      {
        panel.Children.Add(child.control);
      }

      public void RemoveChild(Control child)
      {
        panel.Children.Remove(child.control);
      }

      public void SetChildIndex(Control child, int index)
      {
        panel.Children.Insert(index, child.control);
      }

      public void ApplyStyle(ToolStripProfessionalRenderer r)
      {
      }

      public void FixupDpi()
      {
        if (popup.PlacementTarget != null)
        {
          var panelScale = Helper.GetDpiScale(panel);
          var targetScale = Helper.GetDpiScale(popup.PlacementTarget);
          // A difference above 0.01, such as 1.0 against 1.5, opens and closes the popup once
          // before OpenPopup opens it for real; smaller rounding gaps are ignored.
          if (Math.Abs(panelScale - targetScale) > 0.01)
          {
            popup.IsOpen = true;
            popup.IsOpen = false;
          }
        }
      }

      public PopupWrapper(Control owner)
      {

        panel = new StackPanel();
        popup = new Popup();
        popup.UseLayoutRounding = true;
        // With StaysOpen false, the popup closes when the user clicks outside it.
        popup.StaysOpen = false;
        popup.AllowsTransparency = true;
        popup.PopupAnimation = PopupAnimation.Slide;
        popup.Tag = owner;
        // The 3-unit right and bottom margin leaves room for the shadow, which is cast 3 units
        // toward the lower right (Direction 315); AllowsTransparency lets it draw there.
        border = new Border()
        {
          Margin = new Thickness(0, 0, 3, 3),
          BorderBrush = SystemColors.ActiveBorderBrush,
          BorderThickness = new Thickness(1),
          Background = SystemColors.WindowBrush
        };
        border.Effect = new DropShadowEffect()
        {
          Color = Windows.Media.Colors.Gray,
          Opacity = 0.5,
          ShadowDepth = 3,
          Direction = 315
        };
        popup.Child = border;
        border.Child = panel;
        popup.Opened += (s, e) =>
        {
          Opened?.Invoke(this, e);
        };

        popup.Closed += (s, e) =>
        {
          Closed?.Invoke(this, e);
        };

      }
    }
  }
}
