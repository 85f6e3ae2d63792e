/*
 * Draws a soft shadow as a WPF element whose background is a gradient from the shadow color to the
 * same color fully transparent. Color, Depth and Dock each store their value and rebuild the
 * gradient and thickness through UpdateControl. The SetShadow extension puts such an element
 * beside an existing control's native element in the same WPF Panel. On every layout pass of that
 * element, it moves and sizes the shadow to lie against the chosen side.
 */
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the shadow for the native Windows controls.
    /// </summary>
    public class ShadowControl : Control
    {
        /// <summary>
        /// Shadow container class.
        /// </summary>
        class Shadow : System.Windows.Controls.Control
        {
            /// <summary>
            /// Fills the whole element with its Background at 70% opacity, so even the opaque end
            /// of the gradient stays see-through.
            /// </summary>
            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                drawingContext.PushOpacity(0.7);
                drawingContext.DrawRectangle(Background,
                    null, new Rect(0, 0, ActualWidth, ActualHeight));
            }
        }

        #region Private Fields
        private Drawing.Color color;
        private int depth;
        private DockStyle dock;
        #endregion Private Fields

        #region Private Properties
        private Shadow shadow { get; }
        #endregion Private Properties

        #region Public Properties
        /// <summary>
        /// Gets or sets the shadow color.
        /// </summary>
        public Drawing.Color Color
        {
            get => color;
            set
            {
                color = value;
                UpdateControl();
            }
        }

        /// <summary>
        /// Gets or sets the shadow depth.
        /// </summary>
        public int Depth
        {
            get => depth;
            set
            {
                depth = value; 
                UpdateControl();
            }
        }

        /// <summary>
        /// Gets or sets the shadow dock.
        /// </summary>
        public override DockStyle Dock
        {
            get => dock;
            set
            {
                // Kept in its own field and not passed to the base Dock; it only picks the
                // gradient direction and which dimension Depth sets.
                dock = value;
                UpdateControl();
            }
        }
        #endregion Public Properties

        #region Private Methods
        private void UpdateControl()
        {
            // Angles run from the control's edge outward: Right uses 0 (left to right), Bottom 90
            // (downward), Left 180 and Top 270. Fill and None fall back to 0.
            var angle = dock == DockStyle.Left ? 180 :
                dock == DockStyle.Bottom ? 90 :
                dock == DockStyle.Top ? 270 : 0;
            // Depth sets the thickness across the shadow; the SetShadow layout handler sets its
            // length along the control.
            if (dock == DockStyle.Left || dock == DockStyle.Right)
                shadow.Width = depth;
            else
                shadow.Height = depth;
            shadow.Background = new LinearGradientBrush(Helper.GetColor(Color),
                Helper.GetColor(Drawing.Color.FromArgb(0, Color)), angle);
            shadow.InvalidateVisual();
        }

        #endregion Private Methods


        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ShadowControl"/> class.
        /// </summary>
        public ShadowControl()
        {
            // Hit testing is off, so the shadow never takes mouse input meant for whatever lies
            // under it.
            shadow = new Shadow()
            {
                IsHitTestVisible = false,
            };
            
            SetControl(shadow);
            // The field is written directly, then the Dock setter runs UpdateControl once with
            // depth 3; the shadow element must already exist at that point.
            depth = 3;
            Dock = DockStyle.Bottom;
        }
        #endregion Public Constructors
    }

    /// <summary>
    /// Extension methods.
    /// </summary>
    public static class ShadowControlExtensions
    {
        /// <summary>
        /// Adds the shadow for any Windows control.
        /// </summary>
        /// <param name="control">The windows control.</param>
        /// <param name="dock">The shadow dock.</param>
        public static ShadowControl SetShadow(this System.Windows.Forms.Control control, DockStyle dock)
        {
            var ctl = new ShadowControl() { Dock = dock };
            var shadow = ctl.control;

            var native = control.control;
            // If the native parent is not a WPF Panel, the shadow is not added, but the layout
            // handler is still attached.
            var panel = native.Parent as System.Windows.Controls.Panel;
            panel?.Children.Add(ctl.control);
            
            native.LayoutUpdated += (s, e) =>
            {
                shadow.Visibility = native.Visibility;
                // Places the shadow by top-left margin offsets taken from the control's own
                // margin, reading Depth on each pass. For Bottom, margin left 10, top 20 and
                // ActualHeight 30 give a shadow margin of (10, 50) and the control's width. Fill
                // or None only copy visibility.
                if (ctl.Dock == DockStyle.Left)
                {
                    shadow.Margin = new Thickness(native.Margin.Left - ctl.Depth, native.Margin.Top, 0, 0);
                    shadow.Height = native.ActualHeight;
                }
                else if (ctl.Dock == DockStyle.Right)
                {
                    shadow.Margin = new Thickness(native.Margin.Left + native.ActualWidth, native.Margin.Top, 0, 0);
                    shadow.Height = native.ActualHeight;
                }
                else if (ctl.Dock == DockStyle.Top)
                {
                    shadow.Margin = new Thickness(native.Margin.Left, native.Margin.Top - ctl.Depth, 0, 0);
                    shadow.Width = native.ActualWidth;
                }
                else if (ctl.Dock == DockStyle.Bottom)
                {
                    shadow.Margin = new Thickness(native.Margin.Left, 
                        native.Margin.Top + native.ActualHeight, 0, 0);
                    shadow.Width = native.ActualWidth;
                }
            };

            return ctl;
        }
    }
}
