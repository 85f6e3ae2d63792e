using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// A tool strip button that opens a drop-down; its arrow shows while ShowDropDownArrow is set.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripDropDownButton : DropDownButtonBase
    {
        public static readonly DependencyProperty ShowDropDownArrowProperty =
            DependencyProperty.Register("ShowDropDownArrow", typeof(bool), typeof(ToolStripDropDownButton), new PropertyMetadata(true));

        public bool ShowDropDownArrow
        {
            get { return (bool)GetValue(ShowDropDownArrowProperty); }
            set { SetValue(ShowDropDownArrowProperty, value); }
        }

        public ToolStripDropDownButton()
        {
            InitializeComponent();
        }
    }
}
