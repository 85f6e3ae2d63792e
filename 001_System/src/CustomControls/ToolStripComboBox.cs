using System.Windows.Controls;

namespace CustomControls
{
    /// <summary>
    /// A tool strip combo box: the owner-draw combo box with its editable template, which reads
    /// the tool strip's ComboBox colours.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class ToolStripComboBox : OwnerDrawComboBox
    {
        public ToolStripComboBox()
        {
            Template = (ControlTemplate)Resources["ComboBoxEditableTemplate"];
            MinWidth = 75;
        }
    }
}
