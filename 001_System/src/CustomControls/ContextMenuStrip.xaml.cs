using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for ContextMenuStrip.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ContextMenuStrip : System.Windows.Controls.ContextMenu
    {
        #region Properties

        /// <summary>
        /// Gets or sets value that determines if context menu will have a quick access toolbar on top of it. 
        /// </summary>
        public bool EnableQuickAccessToolbar { get; set; } = false;

        #endregion

        #region Public methods

        /// <summary>
        /// Opens or closes the context menu. When the quick access toolbar is enabled, its items are built before the menu is opened.
        /// </summary>
        public void SetIsOpen(bool value)
        {
            // The quick-access buttons are built before the menu is shown, because building them
            // takes items out of the menu's own list.
            if (value && EnableQuickAccessToolbar)
                MakeToolbarItems();
            IsOpen = value;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Removes duplicate separators from item collection if there are any
        /// </summary>
        /// <param name="items">Items from which to remove duplicate separators</param>
        private void RemoveDuplicateSeparators(ItemCollection items)
        {
            // Each item is compared with the one before it, so the loop starts at 1. For example,
            // [A, Sep, Sep, Sep, B] becomes [A, Sep, B].
            for (int i = 1; i < items.Count; i++)
            {
                if (items[i] is System.Windows.Controls.Separator && items[i - 1] is System.Windows.Controls.Separator)
                {
                    items.RemoveAt(i);
                    // After a removal the next item moves into slot i, so i steps back and that
                    // item is compared with the same predecessor.
                    i--;
                }
            }
        }

        /// <summary>
        /// Trims item collection from separators (at the beginning and ending) if there are any
        /// </summary>
        /// <param name="items">Items to trim</param>
        private void TrimSeparators(ItemCollection items)
        {
            // Only one separator is removed at each end. This relies on RemoveDuplicateSeparators
            // having already collapsed any run of separators.
            if (items.Count > 0 && items[0] is System.Windows.Controls.Separator)
                items.RemoveAt(0);
            if (items.Count > 0 && items[items.Count - 1] is System.Windows.Controls.Separator)
                items.RemoveAt(items.Count - 1);
        }

        /// <summary>
        /// Creates a button from a Forms ToolStripMenuItem
        /// </summary>
        /// <param name="swfMenuItem">ToolStripMenuItem</param>
        /// <returns>ToolStripButton</returns>
        private ToolStripButton CreateToolbarButton(System.Windows.Forms.ToolStripMenuItem swfMenuItem)
        {
            var button = new ToolStripButton
            {
                Width = 22F,
                Height = 22F,
                Image = swfMenuItem.ImageSource,
                ToolTip = swfMenuItem.Text,
                IsEnabled = swfMenuItem.Enabled
            };

            // The click runs the original menu item's action and then closes the menu.
            button.Click += (s, e) =>
            {
                swfMenuItem.OnItemClicked();
                IsOpen = false;
            };

            return button;
        }

        /// <summary>
        /// Moves the Forms ToolStripMenuItems whose QatItem is set out of the menu, as buttons on the ToolStrip.
        /// </summary>
        private void MakeToolbarItems()
        {
            // ApplyTemplate makes sure the template parts exist, so FindName can locate the
            // toolbar before the menu has ever been shown.
            ApplyTemplate();
            ToolStrip toolStrip = Template.FindName("ToolBar", this) as ToolStrip;
            if (toolStrip != null)
            {
                // The quick-access items left the menu at an earlier opening. While none is back,
                // the buttons built then stay, and so does the raised offset.
                if (toolStrip.Items.Count > 0 && !Items.OfType<ToolStripMenuItem>().Any(m => m.Tag is System.Windows.Forms.ToolStripMenuItem tsMenuItem && tsMenuItem.QatItem))
                    return;
                // The toolbar is rebuilt from scratch on each call, so buttons from an earlier
                // opening do not pile up.
                toolStrip.Items.Clear();
                for (int i = 0; i < Items.Count; i++)
                {
                    object item = Items[i];
                    if (item is ToolStripMenuItem menuItem)
                    {
                        // Quick-access items leave the menu whether they are visible or not. Only
                        // the visible ones get a toolbar button.
                        if (menuItem.Tag is System.Windows.Forms.ToolStripMenuItem tsMenuItem && tsMenuItem.QatItem)
                        {
                            if (tsMenuItem.Visible)
                                toolStrip.Items.Add(CreateToolbarButton(tsMenuItem));
                            Items.RemoveAt(i);
                            // Step back because the removal shifted the next item into slot i.
                            i--;
                        }
                    }
                    else if (item is System.Windows.Controls.Separator)
                        toolStrip.Items.Add(new System.Windows.Controls.Separator { Margin = new Thickness(4) });
                }

                // Duplicates must be collapsed before trimming, because trimming removes only a
                // single separator at each end.
                RemoveDuplicateSeparators(Items);
                RemoveDuplicateSeparators(toolStrip.Items);
                TrimSeparators(Items);
                TrimSeparators(toolStrip.Items);

                // The popup is raised by 30 units only when the toolbar actually has content.
                if (toolStrip.Items.Count > 0)
                    this.VerticalOffset -= 30;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ContextMenuStrip class.
        /// </summary>
        public ContextMenuStrip()
        {
            InitializeComponent();
        }

        #endregion
    }
}
