using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Implements the panel with the StackPanel control inside.
    /// </summary>
    public class StackedPanel : PanelBase
    {
        #region Private Fields
        private StackPanel stackPanel;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether to arrange children vertically.
        /// </summary>
        public bool Vertical
        {
            // StackPanel starts out Vertical, so this property is true until it is set to false.
            get { return stackPanel.Orientation == Windows.Controls.Orientation.Vertical; }
            set { stackPanel.Orientation = value ? Windows.Controls.Orientation.Vertical : Windows.Controls.Orientation.Horizontal; }
        }
        #endregion Public Properties

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StackedPanel"/> class.
        /// </summary>
        public StackedPanel()
        {
            // Kept in a field so that Vertical can reach Orientation without casting the base
            // panel field.
            stackPanel = new StackPanel();
            SetPanel(stackPanel);
        }
        #endregion Public Constructors
    }
}
