using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Implements the panel with the WrapPanel control inside.
    /// </summary>
    public class WrappedPanel : PanelBase
    {
        #region Private Fields
        private WrapPanel wrapPanel;
        #endregion Private Fields

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WrappedPanel"/> class.
        /// </summary>
        public WrappedPanel()
        {
            // WrapPanel flows children horizontally by default and starts a new row when the
            // available width runs out.
            wrapPanel = new WrapPanel();
            SetPanel(wrapPanel);
        }
        #endregion Public Constructors
    }
}
