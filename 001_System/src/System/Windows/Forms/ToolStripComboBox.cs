/*
 * Presents a combo box as a ToolStripItem by hosting a private combo box subclass built on a
 * custom WPF tool strip combo box. The list, selection and text properties forward to that inner
 * combo box. Its TextChanged, SelectedIndexChanged and SelectedValueChanged events are raised
 * again from this item. The item's height follows the strip rather than its Height value, and
 * styling writes the renderer's combo box brushes into the inner control's resources.
 */
using System;

namespace System.Windows.Forms
{
    public class ToolStripComboBox : ToolStripItem
    {
        public ComboBoxBase ComboBox
        {
            get;
        }

        public ComboBoxStyle DropDownStyle { get => ComboBox.DropDownStyle; set => ComboBox.DropDownStyle = value; }

        public override string Text { get => ComboBox.Text; set => ComboBox.Text = value; }

        public int ItemHeight { get => ComboBox.ItemHeight; set => ComboBox.ItemHeight = value; }

        public bool IntegralHeight { get => ComboBox.IntegralHeight; set => ComboBox.IntegralHeight = value; }

        public DrawMode DrawMode { get => ComboBox.DrawMode; set => ComboBox.DrawMode = value; }

        public int DropDownWidth { get => ComboBox.DropDownWidth; set => ComboBox.DropDownWidth = value; }

        public int DropDownHeight { get => ComboBox.DropDownHeight; set => ComboBox.DropDownHeight = value; }

        public int MaxDropDownItems { get => ComboBox.MaxDropDownItems; set => ComboBox.MaxDropDownItems = value; }

        /// <summary>
        /// Returns the inner combo box's own collection, so changes made here show up there.
        /// </summary>
        public ListControl.ObjectCollection Items => ComboBox.Items;

        public int SelectedIndex
        {
            get => ComboBox.SelectedIndex;
            set => ComboBox.SelectedIndex = value;
        }

        public object SelectedItem { get => ComboBox.SelectedItem; set => ComboBox.SelectedItem = value; }

        public bool Sorted { get => ComboBox.Sorted; set => ComboBox.Sorted = value; }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedValueChanged;

        protected override void SetControlHeight(int value)
        {
            //empty because stack contains items and height is the same as the stack height
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            SelectedValueChanged?.Invoke(this, e);
        }

        public override void ApplyStyle(ToolStripProfessionalRenderer r)
        {
            // The Control cast reaches the WPF element behind the inner combo box.
            var c = ((Control)ComboBox).control;
            c.Foreground = r.Foreground;
            c.Resources["ComboBox.Static.Background"] = r.ComboBoxStaticBackground;
            c.Resources["ComboBox.Static.Border"] = r.ComboBoxStaticBorder;
            c.Resources["ComboBox.Static.Glyph"] = r.ComboBoxStaticGlyph;
            c.Resources["ComboBox.MouseOver.Background"] = r.ComboBoxMouseOverBackground;
            c.Resources["ComboBox.MouseOver.Border"] = r.ComboBoxMouseOverBorder;
            c.Resources["ComboBox.MouseOver.Glyph"] = r.ComboBoxMouseOverGlyph;
            c.Resources["ComboBox.Disabled.Background"] = r.ComboBoxDisabledBackground;
            // The disabled foreground uses the renderer's shared DisabledForeground rather than a
            // combo-box-specific brush.
            c.Resources["ComboBox.Disabled.Foreground"] = r.DisabledForeground;
            c.Resources["ComboBox.Disabled.Border"] = r.ComboBoxDisabledBorder;
            c.Resources["ComboBox.Disabled.Glyph"] = r.ComboBoxDisabledGlyph;
        }

        public ToolStripComboBox()
        {
            ComboBox = new InnerComboBox();
            // The inner WPF control stretches to the strip's height and keeps 4 units of space on
            // its right.
            SetItemControl(ComboBox);
            ((Control)ComboBox).control.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            ((Control)ComboBox).control.Margin = new System.Windows.Thickness(0, 0, 4, 0);
            // Re-raising the inner events lets handlers attach to this item instead of to
            // ComboBox.
            ComboBox.TextChanged += (object sender, EventArgs e) => OnTextChanged(e);
            ComboBox.SelectedIndexChanged += (object sender, EventArgs e) => OnSelectedIndexChanged(e);
            ComboBox.SelectedValueChanged += (object sender, EventArgs e) => OnSelectedValueChanged(e);
            AutoSize = false;
        }

        class InnerComboBox : ComboBoxBase
        {
            public InnerComboBox()
            {
                // Hands the custom WPF combo box to the base class.
                SetComboBox(new CustomControls.ToolStripComboBox());
            }
        }
    }
}
