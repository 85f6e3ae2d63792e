/*
 * ListView with in-place edit hooks and incremental loading. An edit text box commits with Return
 * and cancels with Escape or when it loses focus. Both are reported through the AcceptEdit and
 * CancelEdit events. Scrolling down to the end of the list raises FetchMoreItems so the owner can
 * append items.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for ListView.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ListView : System.Windows.Controls.ListView
    {
        #region Public Events
        public event EventHandler CancelEdit;
        public event EventHandler AcceptEdit;
        public event EventHandler FetchMoreItems;
        #endregion

        #region Event Raising
        private void OnAcceptEdit()
        {
            if (AcceptEdit != null)
                AcceptEdit(this, EventArgs.Empty);
        }

        private void OnCancelEdit()
        {
            if (CancelEdit != null)
                CancelEdit(this, EventArgs.Empty);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// When the edit box becomes visible it takes focus and selects all its text, so typing
        /// replaces the old value.
        /// </summary>
        private void PART_TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb.IsVisible)
            {
                tb.Focus();
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Losing focus counts as a cancel, so clicking elsewhere discards the edit rather than
        /// committing it.
        /// </summary>
        private void PART_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            OnCancelEdit();
        }

        /// <summary>
        /// Handled is set for both keys so the list itself does not also act on Escape or Return.
        /// </summary>
        private void PART_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                OnCancelEdit();
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                OnAcceptEdit();
                e.Handled = true;
            }
        }
        #endregion

        #region Private Methods

        private void ListView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Fires once the offset reaches the extent minus the viewport. With an extent of 500
            // and a viewport of 200, that is at offset 300. Offset zero is excluded, so a list
            // that fits without scrolling never asks for more. Each scroll change at the bottom
            // fires again.
            if(e.VerticalOffset > 0 && e.ExtentHeight - e.ViewportHeight <= e.VerticalOffset)
            {
                FetchMoreItems?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        public ListView()
        {
            InitializeComponent();
        }
    }
}
