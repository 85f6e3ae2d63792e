using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomControls
{
    /// <summary>
    /// The tree of a Forms TreeView: its nodes show check boxes and images as CheckBoxes and
    /// Images say, and a node's label is edited in place.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class TreeView : System.Windows.Controls.TreeView
    {
        public static readonly DependencyProperty CheckBoxesProperty =
            DependencyProperty.Register("CheckBoxes", typeof(Visibility), typeof(TreeView), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ImagesProperty =
            DependencyProperty.Register("Images", typeof(Visibility), typeof(TreeView), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Hides the selected node's highlight while the keyboard focus is elsewhere.
        /// </summary>
        public static readonly DependencyProperty HideSelectionProperty =
            DependencyProperty.Register("HideSelection", typeof(bool), typeof(TreeView), new PropertyMetadata(false, (o, e) => ((TreeView)o).ApplyHideSelection()));

        public Visibility CheckBoxes
        {
            get { return (Visibility)GetValue(CheckBoxesProperty); }
            set { SetValue(CheckBoxesProperty, value); }
        }

        public Visibility Images
        {
            get { return (Visibility)GetValue(ImagesProperty); }
            set { SetValue(ImagesProperty, value); }
        }

        public bool HideSelection
        {
            get { return (bool)GetValue(HideSelectionProperty); }
            set { SetValue(HideSelectionProperty, value); }
        }

        /// <summary>
        /// Raised by the edit box: Return accepts the label, Escape or leaving the box cancels it.
        /// </summary>
        public event EventHandler AcceptEdit;
        public event EventHandler CancelEdit;

        private void ApplyHideSelection()
        {
            if (HideSelection)
            {
                Resources[SystemColors.InactiveSelectionHighlightBrushKey] = Brushes.Transparent;
                Resources[SystemColors.InactiveSelectionHighlightTextBrushKey] = SystemColors.ControlTextBrush;
            }
            else
            {
                Resources.Remove(SystemColors.InactiveSelectionHighlightBrushKey);
                Resources.Remove(SystemColors.InactiveSelectionHighlightTextBrushKey);
            }
        }

        /// <summary>
        /// The edit box takes the focus and selects its text when it shows.
        /// </summary>
        private void EditBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var box = (TextBox)sender;
            if (!box.IsVisible)
                return;
            box.Focus();
            box.SelectAll();
        }

        private void EditBox_LostFocus(object sender, RoutedEventArgs e) => CancelEdit?.Invoke(this, EventArgs.Empty);

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            var edit = e.Key == Key.Return ? AcceptEdit : e.Key == Key.Escape ? CancelEdit : null;
            if (edit == null)
                return;
            e.Handled = true;
            edit(this, EventArgs.Empty);
        }

        public TreeView()
        {
            InitializeComponent();
        }
    }
}
