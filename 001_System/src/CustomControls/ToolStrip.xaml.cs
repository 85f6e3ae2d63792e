using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// The tool bar of a Forms tool strip: its grip shows while GripVisible, and Vertical lays the
    /// items out top to bottom.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStrip : System.Windows.Controls.ToolBar
    {
        public static readonly DependencyProperty GripVisibleProperty =
            DependencyProperty.Register("GripVisible", typeof(bool), typeof(ToolStrip), new PropertyMetadata(true));

        public static readonly DependencyProperty VerticalProperty =
            DependencyProperty.Register("Vertical", typeof(bool), typeof(ToolStrip), new PropertyMetadata(false));

        public bool GripVisible
        {
            get { return (bool)GetValue(GripVisibleProperty); }
            set { SetValue(GripVisibleProperty, value); }
        }

        public bool Vertical
        {
            get { return (bool)GetValue(VerticalProperty); }
            set { SetValue(VerticalProperty, value); }
        }

        public ToolStrip()
        {
            InitializeComponent();
        }
    }
}
