namespace CustomControls
{
    /// <summary>
    /// A menu item of a menu strip or a drop-down, coloured by the tool strip's renderer.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripMenuItem : System.Windows.Controls.MenuItem
    {
        public ToolStripMenuItem()
        {
            InitializeComponent();
        }
    }
}
