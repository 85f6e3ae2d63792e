/*
 * Spin box for a decimal Value bounded by Minimum and Maximum. The up and down buttons step Value
 * by Increment and clamp it to the bounds. The text box shows FormattedValue and parses typed text
 * back into Value, and Return pushes the text binding to its source immediately. Every change of
 * Value raises ValueChanged. Changes of Value or DecimalPlaces also raise PropertyChanged for
 * FormattedValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for NumericUpDown.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class NumericUpDown : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// The range defaults to 0 to 100. Only the step buttons compare against the bounds. A
        /// Value set in code or typed is stored as given.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(decimal), typeof(NumericUpDown), new UIPropertyMetadata(100M));

        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(decimal), typeof(NumericUpDown), new UIPropertyMetadata(0M));

        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        #region ValueProperty
        /// <summary>
        /// The change callback forwards every change of Value to ValueChanged, with the old and new
        /// values.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDown), new UIPropertyMetadata(0M, (o, e) => ((NumericUpDown)o).RaiseValueChangedEvent(e)));

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            // SetCurrentValue changes the value without replacing a binding or style on it, so a
            // two-way binding keeps working after the buttons step.
            set { SetCurrentValue(ValueProperty, value); }
        }

        public event EventHandler<DependencyPropertyChangedEventArgs> ValueChanged;
        private void RaiseValueChangedEvent(DependencyPropertyChangedEventArgs e)
        {
            var handler = ValueChanged;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region IncrementProperty
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(decimal), typeof(NumericUpDown), new UIPropertyMetadata(1M));

        public decimal Increment
        {
            get { return (decimal)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }
        #endregion

        /// <summary>
        /// Number of digits after the decimal point in FormattedValue. The default of 0 shows whole
        /// numbers.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty =
            DependencyProperty.Register("DecimalPlaces", typeof(int), typeof(NumericUpDown), new PropertyMetadata(0));
        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        #region FormattedValue

        public string FormattedValue
        {
            get
            {
                var value = this.Value;
                // Builds an "N" format string. With DecimalPlaces 2, 1234.5 shows as "1,234.50" in
                // a culture that groups with commas. Only the text is rounded; Value keeps its
                // full precision.
                return value.ToString("N" + DecimalPlaces.ToString());
            }
            set
            {
                decimal number;
                // Text that fails to parse leaves Value unchanged. Parsing uses the current
                // culture and accepts group separators, so the text the getter produces parses
                // back.
                if(Decimal.TryParse(value, out number))
                    this.Value = number;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Name == "Value" || e.Property.Name == "DecimalPlaces")
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FormattedValue"));
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public NumericUpDown()
        {
            InitializeComponent();
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            // Steps only while below Maximum, then clamps any overshoot. For example, 9.5 plus 1
            // with Maximum 10 gives 10.5 and then 10. That is two assignments, so ValueChanged
            // fires twice.
            if (this.Value < this.Maximum)
            {
                this.Value += this.Increment;
                if (this.Value > this.Maximum)
                    this.Value = this.Maximum;
            }
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the up button. For example, 0.5 minus 1 with Minimum 0 gives -0.5 and is
            // then clamped to 0.
            if( this.Value > this.Minimum)
            {
                this.Value -= this.Increment;
                if (this.Value < this.Minimum)
                    this.Value = this.Minimum;
            }
        }

        private void tbmain_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the text box binding at once instead of waiting for its update
            // trigger. The sender is expected to be a text box whose Text is bound.
            if (e.Key == Key.Return)
            {
                var control = sender as TextBox;
                var bindingExpression = control.GetBindingExpression(TextBox.TextProperty);
                bindingExpression.UpdateSource();
            }
        }
    }
}
