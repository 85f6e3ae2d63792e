/*
 * Makes a TabItem the content element of a container control, so it can serve as one tab of a
 * TabControl. The position and size overrides do nothing, which leaves the item's layout to the
 * tab control. Size handling moves from the item to the container: each container size change runs
 * Size_Changed and queues a Refresh of this page and every control beneath it.
 */
using System;
using System.Windows.Controls;

namespace System.Windows.Forms
{
    public class TabPage : ContainerControl
    {
        protected System.Windows.Controls.TabItem control
        {
            get;
        }

        public override string Text 
        { 
            get => control.Header?.ToString(); 
            set => control.Header = value; 
        }

        public bool UseVisualStyleBackColor { get; set; }

        protected override void SetControlLeft(int value)
        {
            // empty!
        }

        protected override void SetControlTop(int value)
        {
            // empty!
        }

        protected override void SetControlWidth(int value)
        {
            // empty!
        }

        protected override void SetControlHeight(int value)
        {
            // empty!
        }

        void EnumControls(Control control, Action<Control> action)
        {
            action(control);
            foreach (Control c in control.Controls)
            {
                EnumControls(c, action);
            }
        }

        public TabPage()
        {
            control = new System.Windows.Controls.TabItem();
            SetContentControl(control);
            control.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            control.VerticalAlignment = VerticalAlignment.Stretch;
            control.SizeChanged -= Size_Changed;
            container.SizeChanged += (s, e) => {
                container.Dispatcher.InvokeAsync(new Action(() => {
                    EnumControls(this, (c) => c.Refresh());
                }));
                Size_Changed(s, e);
            };
        }
    }
}
