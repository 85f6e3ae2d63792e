/*
 * A plain control that carries text and image properties taken from DropDownButtonBase through
 * AddOwner, so the label and the buttons use the same property objects. How it looks comes from
 * the XAML part loaded in the constructor.
 */
using System.Windows;
using System.Windows.Media;

namespace CustomControls
{
    /// <summary>
    /// A tool strip label: an image and a text.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripLabel : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty TextProperty = DropDownButtonBase.TextProperty.AddOwner(typeof(ToolStripLabel));

        public static readonly DependencyProperty ImageProperty = DropDownButtonBase.ImageProperty.AddOwner(typeof(ToolStripLabel));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public ToolStripLabel()
        {
            InitializeComponent();
        }
    }
}
