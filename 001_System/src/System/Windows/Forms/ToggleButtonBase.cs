/*
 * Gives Windows Forms check state to a WPF ToggleButton that a subclass hands over through
 * SetControl. Checked and CheckState read and write IsChecked, where null is the indeterminate
 * state. The WPF Checked, Unchecked and Indeterminate events all raise CheckedChanged.
 */
using System;
using System.Drawing;
using Drawing = System.Drawing;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace System.Windows.Forms
{
    public class ToggleButtonBase : ButtonBase
    {
        protected ToggleButton control
        {
            get;
            private set;
        }

        public bool Checked
        {
            // Only true counts as checked; false and indeterminate both read as false.
            get => control.IsChecked == true;
            set => control.IsChecked = value;
        }

        public CheckState CheckState 
        { 
            get => control.IsChecked == true ? CheckState.Checked : 
                control.IsChecked == false ? CheckState.Unchecked : CheckState.Indeterminate;
            set => control.IsChecked = value == CheckState.Checked ? true : value == CheckState.Unchecked ? false : (bool?)null;
        }

        public Drawing.ContentAlignment CheckAlign { get; set; }

        public bool ThreeState { get => control.IsThreeState; set => control.IsThreeState = value; }

        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        public override void Select()
        {
            // Selecting this control checks it.
            Checked = true;
        }

        protected void SetControl(ToggleButton control)
        {
            // SetControl must run before any member that reads control. It also sets TextAlign to
            // MiddleLeft for every subclass.
            base.SetControl(control);
            this.control = control;
            // The indeterminate state reads as unchecked, so moving to it raises CheckedChanged
            // as Checked and Unchecked do.
            control.Checked += (sender, e) => OnCheckedChanged(e);
            control.Unchecked += (sender, e) => OnCheckedChanged(e);
            control.Indeterminate += (sender, e) => OnCheckedChanged(e);
            TextAlign = Drawing.ContentAlignment.MiddleLeft;
        }
    }
}
