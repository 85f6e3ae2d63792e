/*
 * Gives plain controls hover tips by driving one shared WPF ToolTip. SetToolTip stores each
 * control's text in a hashtable keyed by the control, and the first time it sees a control it
 * hooks that control's mouse events. Entering a control starts a timer set to the system hover
 * time, and each move restarts it while the tip is closed. When the timer ticks, the tip opens for
 * activeControl, the control entered last. Leaving a control or pressing a button stops the timer
 * and closes the tip. ShowTooltip turns the WPF cursor position into pixels with DpiScale, and
 * Show divides the pixels back into WPF units.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace System.Windows.Forms
{
  /// <nodoc />
  public class ToolTip : IDisposable
  {
    /// <summary>
    /// Maps each registered Control to its tip text. A control's presence as a key means its mouse
    /// events are already hooked.
    /// </summary>
    private Hashtable strings;
    /// <summary>
    /// One-shot hover timer. Its interval is the system mouse hover time.
    /// </summary>
    private Timer timer;
    /// <summary>
    /// The control that the next timer tick shows a tip for. The control's MouseEnter sets it, its
    /// MouseLeave clears it, and SetToolTip sets it when the cursor is already over the control.
    /// </summary>
    private Control activeControl;

    /// <nodoc />
    protected System.Windows.Controls.ToolTip tooltip { get; }

    /// <nodoc />
    public bool Active { get; set; }

    /// <nodoc />
    public int AutoPopDelay { get; set; }

    /// <nodoc />
    public int InitialDelay { get; set; }

    /// <nodoc />
    public int ReshowDelay { get; set; }
    
    /// <nodoc />
    public bool ShowAlways { get; set; }

    public ToolTip()
    {
      tooltip = new System.Windows.Controls.ToolTip();
      strings = new Hashtable();
      timer = new Timer();
      timer.Interval = SystemInformation.MouseHoverTime;
      timer.Tick += timer_Tick;
    }
    
    /// <nodoc />
    public ToolTip(IContainer container) : this()
    {
    }
    
    private void Control_MouseLeave(object sender, EventArgs e)
    {
      Hide(sender as Control);
    }

    /// <nodoc />
    public string GetToolTip(Control control)
    {
      // A control that was never registered, or that holds a non-string value, gives "", so
      // ShowTooltip closes the tip for it.
      return strings[control] as string ?? "";
    }

    /// <nodoc />
    public void SetToolTip(Control control, string text)
    {
      // Hooks the events only on first registration, so setting the text again does not attach a
      // second handler.
      if (!strings.ContainsKey(control))
      {
        control.MouseEnter += control_MouseEnter;
        control.MouseLeave += control_MouseLeave;
        control.MouseMove += control_MouseMove;
        control.MouseDown += control_MouseDown;
      }
      
      strings[control] = text;

      // When the cursor is already over the control, the tip shows at once instead of waiting for
      // the next hover.
      if (control.control.IsMouseOver)
      {
        activeControl = control;
        ShowTooltip(control);
      }
    }

    private void control_MouseEnter(object sender, EventArgs e)
    {
      timer.Start();
      activeControl = sender as Control;
    }

    private void control_MouseLeave(object sender, EventArgs e)
    {
      timer.Stop();
      HideTooltip();
      activeControl = null;
    }

    private void control_MouseMove(object sender, Forms.MouseEventArgs e)
    {
      // While the tip is closed, each move resets the countdown, so the tip appears only after the
      // pointer rests for the full interval. While the tip is open, moves change nothing.
      if (!tooltip.IsOpen)
      {
        timer.Stop();
        timer.Start();
      }
    }

    private void control_MouseDown(object sender, Forms.MouseEventArgs e)
    {
      timer.Stop();
      HideTooltip();
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      // Stopping first makes the tick fire once per hover.
      timer.Stop();
      ShowTooltip(activeControl);
    }

    private void ShowTooltip(Control control)
    {
      // A control whose text was set empty or null shows no tip.
      if (string.IsNullOrEmpty(GetToolTip(control)))
      {
        HideTooltip();
        return;
      }
      // Gives the cursor position in WPF units, relative to the control. Example for right-to-left
      // with ActualWidth 200, p.X 50 and DpiScale 1.5: x = (200 - 50) * 1.5 = 225. y adds 18 units
      // to drop the tip below the cursor before scaling.
      var p = Input.Mouse.GetPosition(control.control);
      Show(
        GetToolTip(control), 
        control, 
        control.control.FlowDirection == FlowDirection.RightToLeft ? 
          (int)((control.control.ActualWidth - p.X) * control.DpiScale) : 
          (int)(p.X * control.DpiScale),
        (int)((p.Y + 18) * control.DpiScale));
    }
    
    private void HideTooltip()
    {
      tooltip.IsOpen = false;
    }

    /// <nodoc />
    public void Show(string text, Control control, int x, int y)
    {
      // Show takes pixel coordinates, so dividing by DpiScale returns to units. Example: 225 / 1.5
      // = 150.
      x = (int)(x / control.DpiScale);
      y = (int)(y / control.DpiScale);

      tooltip.Placement = PlacementMode.Relative;
      tooltip.PlacementTarget = control.control;
      // For right-to-left controls, the offset is measured from the other edge, as control.Width /
      // DpiScale minus x.
      tooltip.HorizontalOffset = control.control.FlowDirection == FlowDirection.RightToLeft ? control.Width / control.DpiScale - x : x;
      tooltip.VerticalOffset = y;
      tooltip.Content = text;
      tooltip.FlowDirection = control.control.FlowDirection;
      tooltip.IsOpen = true;
    }

    /// <nodoc />
    public void Hide(Control control)
    {
      HideTooltip();
    }
    
    /// <nodoc />
    public void Dispose()
    {
      timer.Dispose();
    }
  }
}
