using System.Drawing;
using WpfButtonBase = System.Windows.Controls.Primitives.ButtonBase;

namespace System.Windows.Forms
{
    /// <summary>
    /// Base of the controls over a WPF button; the button's Click is raised as Click.
    /// </summary>
    public class ButtonBase : Control
    {
        private ContentAlignment textAlign;

        public ContentAlignment TextAlign
        {
            get => textAlign;
            set
            {
                textAlign = value;
                Helper.GetContentAlignment(value, out var horizontal, out var vertical);
                control.HorizontalContentAlignment = horizontal;
                control.VerticalContentAlignment = vertical;
            }
        }

        /// <summary>
        /// The text is what the WPF button shows.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                ((WpfButtonBase)control).Content = value;
            }
        }

        protected void SetControl(WpfButtonBase button)
        {
            base.SetControl(button);
            button.Click += (s, e) => OnClick(e);
        }
    }
}
