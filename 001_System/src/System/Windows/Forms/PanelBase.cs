using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Base class for all panel-based containers.
    /// </summary>
    public class PanelBase : ContainerControl
    {
        #region Fields
        /// <summary>
        /// Native control.
        /// </summary>
        protected ContentControl contentControl;

        /// <summary>
        /// Wrapped control.
        /// </summary>
        protected Controls.Panel panel;
        #endregion Fields

        #region Public Properties
        /// <summary>
        /// Gets or sets the maximum width.
        /// </summary>
        public double MaxWidth
        {
            get { return control.MaxWidth; }
            set { control.MaxWidth = value; }
        }

        /// <summary>
        /// Gets or sets horizontal alignment of the control.
        /// </summary>
        public Windows.HorizontalAlignment HorizontalAlignment
        {
            get { return control.HorizontalAlignment; }
            set { control.HorizontalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets vertical alignment of the control.
        /// </summary>
        public Windows.VerticalAlignment VerticalAlignment
        {
            get { return control.VerticalAlignment; }
            set { control.VerticalAlignment = value; }
        }
        #endregion Public Properties

        #region Protected Methods
        /// <summary>
        /// Sets the panel's native control.
        /// </summary>
        /// <param name="panel">Panel to set.</param>
        protected void SetPanel(Controls.Panel panel)
        {
            // Wraps the given panel in a new ContentControl. The panel is stored so that AddChild,
            // RemoveChild and SetChildIndex operate on its Children collection.
            this.contentControl = new ContentControl();
            this.panel = panel;
            SetContentControl(this.contentControl, contentControl, panel);
            // Stretch lets the panel fill whatever space its parent gives it, because the size and
            // location setters below do nothing.
            HorizontalAlignment = Windows.HorizontalAlignment.Stretch;
            VerticalAlignment = Windows.VerticalAlignment.Stretch;
            // ClearValue removes any local FlowDirection from the panel, so it takes the value
            // inherited from its parent again.
            panel.ClearValue(FrameworkElement.FlowDirectionProperty);
        }
        #endregion Protected Methods

        #region Internal Methods
        /// <summary>
        /// This panel's Margin is added to the child's own margin on each side. For example, a
        /// child margin of 2 plus a panel margin of 5 gives 7. The child's Margin stays changed,
        /// and RemoveChild does not subtract it.
        /// </summary>
        internal override void AddChild(Control child)
        {
            var ctl = child.control;
            var margin = ctl.Margin;
            ctl.Margin = new Thickness(margin.Left + Margin.Left, margin.Top + Margin.Top, 
                margin.Right + Margin.Right, margin.Bottom + Margin.Bottom);
            panel.Children.Add(ctl);
        }

        internal override void RemoveChild(Control child)
        {
            panel.Children.Remove(child.control);
        }

        internal override void SetChildIndex(Control child, int index)
        {
            // The index must lie between 0 and Children.Count inclusive, or the WPF collection
            // throws.
            panel.Children.Insert(index, child.control);
        }
        #endregion Internal Methods

        #region Virtual Controls Size and Location
        /// <summary>
        /// Sets the control width to value.
        /// </summary>
        /// <param name="value">Width</param>
        protected override void SetControlWidth(int value)
        {
        }

        /// <summary>
        /// Sets the control height to value.
        /// </summary>
        /// <param name="value">Height</param>
        protected override void SetControlHeight(int value)
        {
        }

        /// <summary>
        /// Sets the control left to value.
        /// </summary>
        /// <param name="value">Left</param>
        protected override void SetControlLeft(int value)
        {
        }

        /// <summary>
        /// Sets the control top to value.
        /// </summary>
        /// <param name="value">Top</param>
        protected override void SetControlTop(int value)
        {
        }
        #endregion Virtual Controls Size and Location
    }
}
