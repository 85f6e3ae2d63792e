using System;
using System.Windows.Controls.Primitives;

namespace CustomControls
{
    /// <summary>
    /// A tool strip button in two parts: the main part raises Click, the arrow part raises
    /// SplitButtonClick only.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripSplitButton : DropDownButtonBase
    {
        public event EventHandler SplitButtonClick;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Arrow") is ButtonBase arrow)
                arrow.Click += (s, e) =>
                {
                    // Handled here, so the arrow's click does not bubble up as this button's Click.
                    e.Handled = true;
                    SplitButtonClick?.Invoke(this, EventArgs.Empty);
                };
        }

        public ToolStripSplitButton()
        {
            InitializeComponent();
        }
    }
}
