/*
 * ComboBox whose items can be drawn and measured by Forms-style handlers. Item elements call
 * OnMeasureItem and OnDrawItem, which raise MeasureItem and DrawItem with Forms event args scaled
 * to device pixels. SetOwnerDraw and SetDropDownList swap the control template and item template
 * from the control's resources. Each records a flag that the other reads, so calling them in
 * either order gives the same combination. A GDI+ Graphics used only for measuring is created on
 * demand and disposed when the control unloads.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace CustomControls
{
    /// <summary>
    /// Combo box that supports owner-drawn items.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class OwnerDrawComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Loads the templates and item templates that SetOwnerDraw and SetDropDownList pick from.
        /// </summary>
        public OwnerDrawComboBox()
        {
            // Loads the resources that the two Set methods later look up by key.
            InitializeComponent();
            // If the control is loaded again after this, MeasureGraphics simply creates a new
            // Graphics.
            Unloaded += (s, e) =>
            {
                measureGraphics?.Dispose();
                measureGraphics = null;
            };
        }

        /// <summary>
        /// These flags remember earlier Set calls so that a later call picks the matching template
        /// and item template. Nothing here clears them.
        /// </summary>
        private bool isOwnerDraw;
        private bool isDropDownList;

        #region MeasureGraphics Property
        private System.Drawing.Graphics measureGraphics;

        private System.Drawing.Graphics MeasureGraphics
        {
            get
            {
                // Created on first use from the screen (hwnd zero) and reused for every
                // MeasureItem call until the control is unloaded, which disposes it.
                return measureGraphics ?? (measureGraphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero));
            }
        }
        #endregion

        #region ComboText DependencyProperty
        public static readonly DependencyProperty ComboTextProperty =
            DependencyProperty.Register("ComboText", typeof(string), typeof(OwnerDrawComboBox), new PropertyMetadata(String.Empty));
        public string ComboText
        {
            get { return (string)GetValue(ComboTextProperty); }
            set { SetValue(ComboTextProperty, value); }
        }

        /// <summary>
        /// Re-raises edits from the template's text box as this combo's TextChanged.
        /// </summary>
        internal void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(e);
        }
        #endregion

        #region DropDownWidth property
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register("DropDownWidth", typeof(Double), typeof(OwnerDrawComboBox), new PropertyMetadata(0D));

        /// <summary>
        /// Defaults to 0. Nothing in this class reads it.
        /// </summary>
        public double DropDownWidth
        {
            get { return (Double)GetValue(DropDownWidthProperty); }
            set { SetValue(DropDownWidthProperty, value); }
        }
        #endregion

        #region ItemHeight property
        /// <summary>
        /// Item height in device-independent units, 15 by default. It is converted to pixels for
        /// MeasureItem and is also the fixed height of the edit portion.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
                DependencyProperty.Register("ItemHeight", typeof(Double), typeof(OwnerDrawComboBox), new UIPropertyMetadata(15D));

        public double ItemHeight
        {
            get { return (Double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }
        #endregion

        #region Public Events
        public event EventHandler TextChanged;
        public event DrawItemEventHandler DrawItem;
        public event MeasureItemEventHandler MeasureItem;
        #endregion

        #region Internal Events
        /// <summary>
        /// A first click on an unfocused edit box is swallowed and only focuses it.
        /// GotKeyboardFocus then selects all the text, and the click does not move the caret and
        /// undo that selection.
        /// </summary>
        internal void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox tb = sender as System.Windows.Controls.TextBox;
            if (!tb.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                tb.Focus();
            }
        }

        internal void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).SelectAll();
        }

        internal void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
                TextChanged(this, e);
        }

        /// <summary>
        /// The sender is dropped, and DrawItem is raised with the combo as sender.
        /// </summary>
        internal void OnDrawItem(object sender, DrawItemEventArgs args)
        {
            if (DrawItem != null)
                DrawItem(this, args);

        }
        internal Size OnMeasureItem(int index, Size size)
        {
            // For example, ItemHeight 15 at scale 1.5 gives a starting height of 22 pixels,
            // because 22.5 is truncated. A handler that sets 30 yields 20 units. For index -1, the
            // edit portion, the handler is still raised but its answer is ignored and ItemHeight
            // is used. The width from the base measure is kept.
            double dpiScale = System.Windows.Forms.Helper.GetDpiScale(this);
            MeasureItemEventArgs args = new MeasureItemEventArgs(this.MeasureGraphics, index, (int)(this.ItemHeight * dpiScale));
            if (MeasureItem != null)
                MeasureItem(this, args);
            size.Height = index >= 0 ? args.ItemHeight / dpiScale : this.ItemHeight;
            return size;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The editable template is used unless SetDropDownList was called first. The item
        /// container style is applied only here.
        /// </summary>
        public void SetOwnerDraw()
        {
            isOwnerDraw = true;
            if (this.isDropDownList)
            {
                Template = (ControlTemplate)Resources["ComboBoxTemplate"];
            }
            else
            {
                Template = (ControlTemplate)Resources["ComboBoxEditableTemplate"];
            }
            ItemContainerStyle = (Style)this.Resources["ItemContainerStyle1"];
            ItemTemplate = (DataTemplate)Resources["ItemTemplate1"];
        }

        public void SetDropDownList()
        {
            isDropDownList = true;
            // A drop-down list always uses the non-editable template. The owner-draw item template
            // is kept if SetOwnerDraw ran earlier, and the plain one is used otherwise.
            Template = (ControlTemplate)Resources["ComboBoxTemplate"];
            if (isOwnerDraw)
            {
                ItemTemplate = (DataTemplate)Resources["ItemTemplate1"];
            }
            else
            {
                ItemTemplate = (DataTemplate)Resources["ItemTemplate"];
            }
        }
        #endregion
    }
}
