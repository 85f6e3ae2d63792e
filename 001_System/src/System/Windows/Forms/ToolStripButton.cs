/*
 * Presents a tool strip button as a ToolStripItem whose control is a private InnerButton, a toggle
 * button built on a custom WPF tool strip button. Checked, CheckOnClick, CheckState, ImageSize and
 * Vertical pass straight through to the inner button, and its CheckedChanged is raised again as
 * this item's CheckedChanged. Styling writes the renderer's brushes into the inner control's
 * resources. Image and text updates push the item's current values into it.
 */
using System;
using System.Drawing;
using System.Windows.Media;

namespace System.Windows.Forms
{
    public class ToolStripButton : ToolStripItem
    {
        InnerButton button
        {
            get;
        }

        public bool Checked
        {
            get => button.Checked;
            set => button.Checked = value;
        }

        public bool CheckOnClick
        {
            get => button.CheckOnClick;
            set => button.CheckOnClick = value;
        }

        public CheckState CheckState
        {
            get => button.CheckState;
            set => button.CheckState = value;
        }

        public override Drawing.Size ImageSize
        {
            get => button.ImageSize;
            set => button.ImageSize = value;
        }

        public bool Vertical
        {
            get => button.Vertical;
            set => button.Vertical = value;
        }

        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        public override void ApplyStyle(ToolStripProfessionalRenderer r)
        {
            // Styles the WPF element of the inner button, reached through the Control base.
            var c = ((Control)button).control;
            c.Foreground = r.Foreground;
            c.Resources["Button.Static.Background"] = r.ButtonStaticBackground;
            c.Resources["Button.Static.Border"] = r.ButtonStaticBorder;
            c.Resources["Button.MouseOver.Background"] = r.ButtonMouseOverBackground;
            c.Resources["Button.MouseOver.Border"] = r.ButtonMouseOverBorder;
            c.Resources["Button.Checked.Background"] = r.ButtonCheckedBackground;
            c.Resources["Button.Checked.Border"] = r.ButtonCheckedBorder;

            // In a vertical strip each button gets 3 units of space below it.
            if (Parent?.Vertical == true)
                c.Margin = new Thickness(0, 0, 0, 3);
        }

        internal override void ResetImage()
        {
            base.ResetImage();
            // Runs after the base reset, so the inner button receives the item's current
            // ImageSource.
            button.ImageSource = ImageSource;
            ResetAutoSizeValue(false);
        }

        protected override void UpdateText()
        {
            base.UpdateText();
            // The None and Image display styles show an empty label; Text and ImageAndText show
            // the item text.
            button.Text = (DisplayStyle == ToolStripItemDisplayStyle.None || DisplayStyle == ToolStripItemDisplayStyle.Image) ?
                "" : Text;
        }


        public ToolStripButton()
        {
            button = new InnerButton();
            SetItemControl(button);

            button.CheckedChanged += (object sender, EventArgs e) => OnCheckedChanged(e);
            // Both image and text are shown by default.
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        public ToolStripButton(string text, Image image, EventHandler click) : this()
        {
            Text = text;
            Image = image;
            Click += click;
        }


        class InnerButton : ToggleButtonBase
        {
            /// <summary>
            /// A separate typed handle on the custom control that the constructor registers through
            /// SetControl.
            /// </summary>
            protected CustomControls.ToolStripButton control
            {
                get;
            }

            public bool CheckOnClick 
            { 
                get => control.CheckOnClick; 
                set => control.CheckOnClick = value; 
            }

            public override string Text 
            { 
                get => control.Text; 
                set => control.Text = value; 
            }

            public ImageSource ImageSource
            {
                get => control.Image;
                set => control.Image = value;
            }

            public Drawing.Size ImageSize
            {
                get => new Drawing.Size((int)control.ImageWidth, (int)control.ImageHeight);
                set { control.ImageWidth = value.Width; control.ImageHeight = value.Height; }
            }

            public bool Vertical
            {
                get => control.IsVertical;
                // Vertical buttons stretch vertically; horizontal ones are centred vertically.
                set { control.IsVertical = value; control.VerticalAlignment = value ? Windows.VerticalAlignment.Stretch : 
                        Windows.VerticalAlignment.Center; }
            }

            public InnerButton()
            {
                control = new CustomControls.ToolStripButton();
                SetControl(control);
            }
        }
    }
}
