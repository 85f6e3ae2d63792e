using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Implements the panel with the Grid control inside.
    /// </summary>
    public class GridPanel : PanelBase
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GridPanel"/> class.
        /// </summary>
        public GridPanel()
        {
            // The Grid has no row or column definitions, so every child sits in its single cell
            // and children overlap.
            var panel = new Grid();
            SetPanel(panel);
        }
        #endregion Public Constructors
    }
}
