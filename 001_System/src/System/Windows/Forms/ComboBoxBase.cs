/*
 * Puts the Forms combo box members over a WPF owner-draw combo box, converting pixel sizes through
 * DpiScale both ways. A subclass must call SetComboBox before anything else. That call stores the
 * element, makes it the control, wraps its items, makes it editable and forwards its selection,
 * text, draw and measure events.
 */
using WpfComboBox = global::CustomControls.OwnerDrawComboBox;

namespace System.Windows.Forms
{
    /// <summary>
    /// A combo box over the WPF owner-draw combo box. Sizes are pixels.
    /// </summary>
    public class ComboBoxBase : ListControl
    {
        /// <summary>
        /// Null until SetComboBox runs, so setting a property that passes through to the element
        /// before then throws NullReferenceException.
        /// </summary>
        private WpfComboBox comboBox;
        private ComboBoxStyle dropDownStyle;
        private DrawMode drawMode;
        private int maxDropDownItems;

        public ListControl.ObjectCollection Items { get; private set; }

        /// <summary>
        /// DropDown lets the user type; DropDownList only picks from the list.
        /// </summary>
        public ComboBoxStyle DropDownStyle
        {
            get => dropDownStyle;
            set
            {
                dropDownStyle = value;
                // IsEditable follows the style each time it is set, while SetDropDownList is
                // called only for DropDownList.
                comboBox.IsEditable = value == ComboBoxStyle.DropDown;
                if (value == ComboBoxStyle.DropDownList)
                    comboBox.SetDropDownList();
            }
        }

        /// <summary>
        /// Any owner-draw mode has DrawItem paint the items and MeasureItem size them.
        /// </summary>
        public DrawMode DrawMode
        {
            get => drawMode;
            set
            {
                drawMode = value;
                // Normal is only recorded here; any other mode calls SetOwnerDraw on the element.
                if (value != DrawMode.Normal)
                    comboBox.SetOwnerDraw();
            }
        }

        public int ItemHeight
        {
            // At DpiScale 1.5, an element height of 16 units reads as 24 pixels, and setting 24
            // stores 16 units.
            get => (int)Math.Round(comboBox.ItemHeight * DpiScale);
            set => comboBox.ItemHeight = value / DpiScale;
        }

        /// <summary>
        /// Kept for Forms code; the WPF list always shows whole items.
        /// </summary>
        public bool IntegralHeight { get; set; }

        public int DropDownWidth
        {
            get => (int)Math.Round(comboBox.DropDownWidth * DpiScale);
            set => comboBox.DropDownWidth = value / DpiScale;
        }

        public int DropDownHeight
        {
            get => (int)Math.Round(comboBox.MaxDropDownHeight * DpiScale);
            set => comboBox.MaxDropDownHeight = value / DpiScale;
        }

        /// <summary>
        /// Limits the drop-down to this many items of ItemHeight.
        /// </summary>
        public int MaxDropDownItems
        {
            get => maxDropDownItems;
            set
            {
                maxDropDownItems = value;
                // Uses ItemHeight in WPF units at the moment of setting, so 8 items of 20 units
                // give 160 units, and a later ItemHeight change does not resize the list. This
                // shares MaxDropDownHeight with DropDownHeight, so whichever is set last wins.
                comboBox.MaxDropDownHeight = value * comboBox.ItemHeight;
            }
        }

        public int SelectedIndex
        {
            get => comboBox.SelectedIndex;
            set => comboBox.SelectedIndex = value;
        }

        public object SelectedItem
        {
            get => comboBox.SelectedItem;
            set => comboBox.SelectedItem = value;
        }

        public bool Sorted
        {
            get => Items.Sorted;
            set => Items.Sorted = value;
        }

        public override string Text
        {
            // Reads and writes the element's text rather than Control's field, so Control's
            // equality check is skipped, and TextChanged comes from the element's own event.
            get => comboBox.Text;
            set => comboBox.Text = value;
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event DrawItemEventHandler DrawItem;
        public event MeasureItemEventHandler MeasureItem;

        protected virtual void OnSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(this, e);

        protected virtual void OnSelectedValueChanged(EventArgs e) => SelectedValueChanged?.Invoke(this, e);

        protected void SetComboBox(WpfComboBox comboBox)
        {
            this.comboBox = comboBox;
            SetControl(comboBox);
            Items = new ListControl.ObjectCollection(comboBox.Items);
            // Set only after the element and Items exist, so a new combo box starts editable, as
            // DropDown is.
            DropDownStyle = ComboBoxStyle.DropDown;
            comboBox.SelectionChanged += (s, e) =>
            {
                // Both events are raised on every selection change, the index one first.
                OnSelectedIndexChanged(EventArgs.Empty);
                OnSelectedValueChanged(EventArgs.Empty);
            };
            comboBox.TextChanged += (s, e) => OnTextChanged(e);
            // Raised again with this combo box as sender; the args are passed on unchanged.
            comboBox.DrawItem += (s, e) => DrawItem?.Invoke(this, e);
            comboBox.MeasureItem += (s, e) => MeasureItem?.Invoke(this, e);
        }
    }
}
