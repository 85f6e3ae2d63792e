using System.Windows.Controls;
using WpfControl = System.Windows.Controls.Control;
using WpfPanel = System.Windows.Controls.Panel;

namespace System.Windows.Forms
{
    /// <summary>
    /// A control whose element holds a panel for the child controls, laid out the Forms way.
    /// </summary>
    public class ContainerControl : Control
    {
        /// <summary>
        /// Lays out children by Dock, from the last child to the first: each docked child takes
        /// its edge of the space the later ones left, Fill takes what remains. A child without
        /// Dock stands at its Left and Top (its margin) with its own size.
        /// </summary>
        internal class LayoutPanel : WpfPanel
        {
            private static DockStyle DockOf(UIElement child) => ((child as FrameworkElement)?.Tag as Control)?.dock ?? DockStyle.None;

            protected override Windows.Size MeasureOverride(Windows.Size availableSize)
            {
                double usedWidth = 0, usedHeight = 0, width = 0, height = 0;
                for (var i = InternalChildren.Count - 1; i >= 0; i--)
                {
                    var child = InternalChildren[i];
                    var dock = DockOf(child);
                    if (dock == DockStyle.None)
                    {
                        child.Measure(availableSize);
                        width = Math.Max(width, child.DesiredSize.Width);
                        height = Math.Max(height, child.DesiredSize.Height);
                        continue;
                    }
                    child.Measure(new Windows.Size(Math.Max(0, availableSize.Width - usedWidth), Math.Max(0, availableSize.Height - usedHeight)));
                    var desired = child.DesiredSize;
                    if (dock != DockStyle.Left && dock != DockStyle.Right)
                        width = Math.Max(width, usedWidth + desired.Width);
                    if (dock != DockStyle.Top && dock != DockStyle.Bottom)
                        height = Math.Max(height, usedHeight + desired.Height);
                    if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                        usedHeight += desired.Height;
                    else if (dock == DockStyle.Left || dock == DockStyle.Right)
                        usedWidth += desired.Width;
                }
                return new Windows.Size(Math.Max(width, usedWidth), Math.Max(height, usedHeight));
            }

            protected override Windows.Size ArrangeOverride(Windows.Size finalSize)
            {
                var rest = new Rect(finalSize);
                for (var i = InternalChildren.Count - 1; i >= 0; i--)
                {
                    var child = InternalChildren[i];
                    var desiredWidth = Math.Min(child.DesiredSize.Width, rest.Width);
                    var desiredHeight = Math.Min(child.DesiredSize.Height, rest.Height);
                    switch (DockOf(child))
                    {
                        case DockStyle.Top:
                            child.Arrange(new Rect(rest.X, rest.Y, rest.Width, desiredHeight));
                            rest = new Rect(rest.X, rest.Y + desiredHeight, rest.Width, rest.Height - desiredHeight);
                            break;
                        case DockStyle.Bottom:
                            child.Arrange(new Rect(rest.X, rest.Bottom - desiredHeight, rest.Width, desiredHeight));
                            rest = new Rect(rest.X, rest.Y, rest.Width, rest.Height - desiredHeight);
                            break;
                        case DockStyle.Left:
                            child.Arrange(new Rect(rest.X, rest.Y, desiredWidth, rest.Height));
                            rest = new Rect(rest.X + desiredWidth, rest.Y, rest.Width - desiredWidth, rest.Height);
                            break;
                        case DockStyle.Right:
                            child.Arrange(new Rect(rest.Right - desiredWidth, rest.Y, desiredWidth, rest.Height));
                            rest = new Rect(rest.X, rest.Y, rest.Width - desiredWidth, rest.Height);
                            break;
                        case DockStyle.Fill:
                            child.Arrange(rest);
                            break;
                        default:
                            child.Arrange(new Rect(child.DesiredSize));
                            break;
                    }
                }
                return finalSize;
            }
        }

        /// <summary>
        /// The panel of the child controls' elements.
        /// </summary>
        protected WpfPanel container;

        /// <summary>
        /// The DPI of the monitor the control is on, for example 144.
        /// </summary>
        public int DeviceDpi => (int)Math.Round(96 * DpiScale);

        /// <summary>
        /// The DPI the control was designed at.
        /// </summary>
        public Drawing.SizeF AutoScaleDimensions { get; set; } = new Drawing.SizeF(96, 96);

        /// <summary>
        /// Shows the control as the element, with a layout panel as its content.
        /// </summary>
        protected void SetContentControl(ContentControl c)
        {
            SetContentControl(c, c, new LayoutPanel());
        }

        protected void SetContentControl(WpfControl control, ContentControl contentControl, WpfPanel container)
        {
            SetControl(control);
            this.container = container;
            contentControl.Content = container;
        }

        public ContainerControl()
        {
            SetContentControl((ContentControl)control);
        }
    }
}
