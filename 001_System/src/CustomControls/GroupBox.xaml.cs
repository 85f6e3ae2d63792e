/*
 * Wraps the WPF GroupBox so that its look comes from the matching XAML, which InitializeComponent
 * loads.
 */
using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// Interaction logic for GroupBox.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class GroupBox : System.Windows.Controls.GroupBox
    {
        public GroupBox()
        {
            InitializeComponent();
        }
    }
}
