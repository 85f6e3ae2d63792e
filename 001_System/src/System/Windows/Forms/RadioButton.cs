namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows RadioButton control.
    /// </summary>
    public class RadioButton : ToggleButtonBase
    {
        #region Protected Properties
        /// <summary>
        /// Gets the wrapped RadioButton control.
        /// </summary>
        protected new Windows.Controls.RadioButton control
        {
            get;
        }
        #endregion Protected Properties

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButton"/> class.
        /// </summary>
        public RadioButton()
        {
            // The native control must exist before SetControl is called. Padding is applied
            // afterwards through the typed property.
            control = new Windows.Controls.RadioButton();
            SetControl(control);
            // Padding of 4 on the left and 1 on top shifts the caption away from the round glyph.
            this.control.Padding = new Windows.Thickness(4, 1, 0, 0);
        }
        #endregion Public Constructors
    }
}
