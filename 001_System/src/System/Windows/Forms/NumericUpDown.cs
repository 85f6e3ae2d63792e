namespace System.Windows.Forms
{
  public partial class NumericUpDown : Control, ComponentModel.ISupportInitialize
  {
    /// <summary>
    /// Gets the hosted WPF spin box.
    /// </summary>
    protected CustomControls.NumericUpDown control { get; }
    /// <summary>
    /// Gets or sets the value assigned to the up-down control.
    /// </summary>
    public decimal Value
    {
      get { return control.Value; }
      set { control.Value = value; }
    }

    /// <summary>
    /// Gets or sets the minimum value for the spin box (also known as an up-down control).
    /// </summary>
    public decimal Minimum
    {
      get { return control.Minimum; }
      set { control.Minimum = value; }
    }

    /// <summary>
    /// Gets or sets the maximum value for the spin box (also known as an up-down control).
    /// </summary>
    public decimal Maximum
    {
      get { return control.Maximum; }
      set { control.Maximum = value; }
    }

    /// <summary>
    /// Gets or sets the value to increment or decrement the spin box (also known as an up-down control) when the up or down buttons are clicked.
    /// </summary>
    public decimal Increment
    {
      get { return control.Increment; }
      set { control.Increment = value; }
    }

    /// <summary>
    /// Gets or sets the number of decimal places to display in the spin box (also known as an up-down control).
    /// </summary>
    public int DecimalPlaces
    {
      get { return control.DecimalPlaces; }
      set { control.DecimalPlaces = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to display the thousands separator when the value of the System.Windows.Forms.NumericUpDown control exceeds 999.
    /// </summary>
    public bool ThousandsSeparator { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the value of the spin box (also known as an up-down control) should be displayed as a hexadecimal number.
    /// </summary>
    public bool Hexadecimal { get; set; }

    /// <summary>
    /// Gets or sets the alignment of the text in the up-down control.
    /// </summary>
    public HorizontalAlignment TextAlign { get; set; }

    /// <summary>
    /// Occurs when the value changed.
    /// </summary>
    public event EventHandler ValueChanged;

    /// <summary>
    /// Left empty, so this override forwards no height value to the hosted spinner.
    /// </summary>
    protected override void SetControlHeight(int value)
    {
    }

    /// <summary>
    /// BeginInit and EndInit do nothing; property setters take effect at once.
    /// </summary>
    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public NumericUpDown()
    {
      control = new CustomControls.NumericUpDown();
      SetControl(control);
      // Raised for every change of the spinner's value, including ones made through Value. The
      // sender is this wrapper.
      control.ValueChanged += (object sender, DependencyPropertyChangedEventArgs args) => ValueChanged?.Invoke(this, EventArgs.Empty);
      Height = 22;
    }
  }
}
