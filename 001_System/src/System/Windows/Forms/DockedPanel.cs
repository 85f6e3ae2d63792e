using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Implements the panel with the DockPanel control inside.
    /// </summary>
    public class DockedPanel : PanelBase
    {
        #region Private Fields
        private DockPanel dockPanel;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Gets or sets the window's dock style on a parent window.
        /// </summary>
        public DockStyle DockStyle { get; set; }
        #endregion Public Properties

        #region Internal Methods
        internal override void AddChild(Control child)
        {
            // The base call runs first, so the margin is adjusted and the child is in the panel
            // before its Dock is set. DockStyle applies only to children added while it is set;
            // existing children keep their dock. None and Fill leave Dock unset, and DockPanel
            // treats that as Left.
            base.AddChild(child);
            if (DockStyle == Forms.DockStyle.Top)
                child.control.SetValue(DockPanel.DockProperty, System.Windows.Controls.Dock.Top);
            else if (DockStyle == Forms.DockStyle.Bottom)
                child.control.SetValue(DockPanel.DockProperty, System.Windows.Controls.Dock.Bottom);
            else if (DockStyle == Forms.DockStyle.Left)
                child.control.SetValue(DockPanel.DockProperty, System.Windows.Controls.Dock.Left);
            else if (DockStyle == Forms.DockStyle.Right)
                child.control.SetValue(DockPanel.DockProperty, System.Windows.Controls.Dock.Right);
        }
        #endregion Internal Methods

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DockedPanel"/> class.
        /// </summary>
        public DockedPanel()
        {
            dockPanel = new DockPanel();
            // The last child in the Children collection takes the remaining space, whatever its
            // own Dock value is.
            dockPanel.LastChildFill = true;
            SetPanel(dockPanel);
        }
        #endregion Public Constructors
    }
}
