namespace CustomControls
{
    /// <summary>
    /// A tool strip text box, coloured by the tool strip's renderer.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripTextBox : System.Windows.Controls.TextBox
    {
        public ToolStripTextBox()
        {
            InitializeComponent();
        }
    }
}
