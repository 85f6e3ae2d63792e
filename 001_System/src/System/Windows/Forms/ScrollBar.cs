namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows ScrollBar control.
    /// </summary>
    public class ScrollBar : Control
    {
        #region Private Fields
        /// <summary>
        /// Holds Maximum as the caller set it, because the wrapped control stores a value reduced
        /// by the viewport.
        /// </summary>
        private int maximum;
        #endregion Private Fields

        #region Protected Properties
        /// <summary>
        /// Gets the wrapped ScrollBar control.
        /// </summary>
        protected new Windows.Controls.Primitives.ScrollBar control
        {
            get;
        }
        #endregion Protected Properties

        #region Public Properties
        /// <summary>
        /// Gets or sets the large change.
        /// </summary>
        public int LargeChange
        {
            // Casts truncate any fractional value from the WPF control.
            get { return (int)control.LargeChange; }
            set
            {
                control.LargeChange = value;
                // The viewport tracks LargeChange, so the thumb length represents one page. The
                // WPF maximum depends on the viewport and is recomputed.
                control.ViewportSize = value;
                UpdateMaximum();
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                UpdateMaximum();
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public int Minimum
        {
            get { return (int)control.Minimum; }
            set { control.Minimum = value; }
        }

        /// <summary>
        /// Gets or sets the small change.
        /// </summary>
        public int SmallChange
        {
            get { return (int)control.SmallChange; }
            set { control.SmallChange = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public int Value
        {
            get { return (int)control.Value; }
            set { control.Value = value; }
        }
        #endregion Public Properties

        #region Public Events
        /// <summary>
        /// Occurs when the scrollbar is scrolled.
        /// </summary>
        public event ScrollEventHandler Scroll;

        /// <summary>
        /// Occurs when the value was changed.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion Public Events

        #region Private Methods
        private void UpdateMaximum()
        {
            // WPF's Maximum is the largest reachable Value, while this Maximum includes the last
            // page. For example, Maximum 100 with LargeChange 10 gives WPF Maximum 90. Both
            // setters recompute it, so their order does not matter.
            control.Maximum = maximum - control.ViewportSize;
        }
        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Fires the Scroll event.
        /// </summary>
        protected virtual void OnScroll(ScrollEventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        /// <summary>
        /// Fires the ValueChanged event.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }
        #endregion Protected Methods

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollBar"/> class.
        /// </summary>
        public ScrollBar()
        {
            control = new Windows.Controls.Primitives.ScrollBar();
            SetControl(control);
            control.Scroll += (s, e) =>
            {
                OnScroll(Helper.GetScrollEventArgs(e, control.Orientation == Windows.Controls.Orientation.Horizontal));
            };
            control.ValueChanged += (s, e) =>
            {
                OnValueChanged(e);
            };
        }
        #endregion Public Constructors
    }
}
