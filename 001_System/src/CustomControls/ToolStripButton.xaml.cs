/*
 * A toggle button that takes its text, image, image size and layout direction properties from
 * DropDownButtonBase through AddOwner, so a value set through either class goes to the same
 * property. Checking is held back in OnToggle, and Click is still raised on every click.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CustomControls
{
    /// <summary>
    /// A tool strip button: an image and a text, side by side or, when IsVertical, one above the
    /// other. A click checks it only while CheckOnClick is set.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ToolStripButton : ToggleButton
    {
        /// <summary>
        /// Off by default, so a click leaves IsChecked as it is. IsChecked can still be set in
        /// code, because only a click goes through OnToggle.
        /// </summary>
        public static readonly DependencyProperty CheckOnClickProperty =
            DependencyProperty.Register("CheckOnClick", typeof(bool), typeof(ToolStripButton), new PropertyMetadata(false));

        /// <summary>
        /// Shared with DropDownButtonBase rather than registered again.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DropDownButtonBase.TextProperty.AddOwner(typeof(ToolStripButton));

        public static readonly DependencyProperty ImageProperty = DropDownButtonBase.ImageProperty.AddOwner(typeof(ToolStripButton));

        public static readonly DependencyProperty ImageWidthProperty = DropDownButtonBase.ImageWidthProperty.AddOwner(typeof(ToolStripButton));

        public static readonly DependencyProperty ImageHeightProperty = DropDownButtonBase.ImageHeightProperty.AddOwner(typeof(ToolStripButton));

        public static readonly DependencyProperty IsVerticalProperty = DropDownButtonBase.IsVerticalProperty.AddOwner(typeof(ToolStripButton));

        public bool CheckOnClick
        {
            get { return (bool)GetValue(CheckOnClickProperty); }
            set { SetValue(CheckOnClickProperty, value); }
        }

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

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        /// <summary>
        /// ToggleButton's click calls this before it raises Click. Skipping the base call keeps the
        /// checked state, while Click is still raised.
        /// </summary>
        protected override void OnToggle()
        {
            if (CheckOnClick)
                base.OnToggle();
        }

        public ToolStripButton()
        {
            InitializeComponent();
        }
    }
}
