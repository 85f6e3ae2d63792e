/*
 * Presents a WPF Slider as a TrackBar. The slider sits inside a ContentControl that is handed to
 * SetControl. Each property reads and writes the slider directly, casting the slider's double
 * values to int. Slider value changes are raised again as ValueChanged, and a left-button release
 * on the slider is raised as the base control's mouse up. BeginInit and EndInit do nothing.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace System.Windows.Forms
{
  /// <nodoc />
  public class TrackBar : Control, ComponentModel.ISupportInitialize
  {
    /// <summary>
    /// Holds every range, value and tick setting. No state is kept on the TrackBar itself.
    /// </summary>
    private Slider slider;
    
    /// <nodoc />
    protected ContentControl control { get; }

    /// <nodoc />
    public int Maximum
    {
      // The int cast truncates a fractional slider value, so 7.9 reads as 7.
      get { return (int)slider.Maximum; }
      set { slider.Maximum = value; }
    }

    /// <nodoc />
    public int Minimum
    {
      get { return (int)slider.Minimum; }
      set { slider.Minimum = value; }
    }

    /// <nodoc />
    public int Value
    {
      get { return (int)slider.Value; }
      set { slider.Value = value; }
    }

    /// <nodoc />
    public int TickFrequency
    {
      get { return (int)slider.TickFrequency; }
      set { slider.TickFrequency = value; }
    }

    /// <nodoc />
    public TickStyle TickStyle
    {
      // Casting between TickStyle and TickPlacement uses the numeric value, so the two enums'
      // members must line up.
      get { return (TickStyle)slider.TickPlacement; }
      set { slider.TickPlacement = (TickPlacement)value; }
    }

    /// <nodoc />
    public Orientation Orientation
    {
      // Also a numeric cast, this time between the Forms and WPF Orientation enums.
      get { return (Orientation)slider.Orientation; }
      set { slider.Orientation = (Controls.Orientation)value; }
    }

    /// <nodoc />
    public event EventHandler ValueChanged;

    /// <nodoc />
    protected virtual void OnValueChanged(EventArgs e)
    {
      ValueChanged?.Invoke(this, e);
    }
    
    /// <nodoc />
    public void BeginInit()
    {
    }

    /// <nodoc />
    public void EndInit()
    {
    }

    /// <nodoc />
    public TrackBar()
    {
      slider = new Slider();
      slider.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      slider.VerticalAlignment = VerticalAlignment.Stretch;
      control = new ContentControl();
      control.Content = slider;

      // Leaves 8 units of horizontal space on each side of the slider.
      slider.Margin = new Thickness(8, 0, 8, 0);

      SetControl(control);

      // Sets the default tick placement, below a horizontal slider or to the right of a vertical
      // one.
      TickStyle = TickStyle.BottomRight;
      
      slider.ValueChanged += (sender, e) => OnValueChanged(e);
      // Uses the tunneling preview event, so the release is seen before the slider's own handling
      // can mark it handled.
      slider.PreviewMouseLeftButtonUp += (sender, e) => OnMouseUp(Helper.GetMouseEventArgs(slider, e));
    }
  }
}
