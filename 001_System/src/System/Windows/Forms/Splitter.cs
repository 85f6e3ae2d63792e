/*
 * Lets the user resize a nearby docked control by dragging a thin bar. A press creates a black
 * indicator over the splitter, and mouse moves drag it within the parent's bounds and MinSize. The
 * release applies the indicator's offset to the last sibling in the parent with the same Dock,
 * then raises SplitterMoved with that sibling's new size. SplitContainer forwards the event.
 */
using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows splitter control.
    /// </summary>
    public class Splitter : Control
    {
        #region Private Fields
        /// <summary>
        /// Non-null only between a press that found a sibling to resize and the release that
        /// follows.
        /// </summary>
        private Control indicator;
        /// <summary>
        /// Press position in the splitter's own coordinates; each later move is measured from it.
        /// </summary>
        private Drawing.Point mouseDownPoint;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Gets or sets the dock style.
        /// </summary>
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set
            {
                base.Dock = value;
                // Left and Right splitters drag sideways. Any other dock gets the horizontal-split
                // cursor and a height of 3, which replaces any earlier size.
                Cursor = value == DockStyle.Left || value == DockStyle.Right ? Cursors.VSplit : Cursors.HSplit;
                if (value == DockStyle.Left || value == DockStyle.Right)
                    Width = 3;
                else
                    Height = 3;
            }
        }

        /// <summary>
        /// Gets or sets the minimum size.
        /// </summary>
        public int MinSize { get; set; }

        /// <summary>
        /// Gets or sets the extra minimum size.
        /// </summary>
        public int MinExtra { get; set; }

        /// <summary>
        /// Occurs when the splitter moved.
        /// </summary>
        public event SplitterEventHandler SplitterMoved;
        #endregion Public Properties

        #region Private Methods
        private Control GetResizableControl()
        {
            // Scans from the last child to the first and returns the first other control with this
            // Dock, or null if there is none; Parent must be set.
            for (int i = Parent.Controls.Count - 1; i >= 0; i--)
            {
                var c = Parent.Controls[i];
                if (c != this && c.Dock == Dock)
                    return c;
            }
            return null;
        }
        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Fires the SplitterMoved event.
        /// </summary>
        protected virtual void OnSplitterMoved(SplitterEventArgs e)
        {
            SplitterMoved?.Invoke(this, e);
        }

        /// <summary>
        /// Fires the MouseDown event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // With no sibling to resize, no drag starts, and the move and release handlers return
            // early because indicator stays null.
            if (GetResizableControl() == null)
                return;
            mouseDownPoint = e.Location;
            indicator = new Control();
            indicator.BackColor = Drawing.Color.Black;
            indicator.Parent = Parent;
            indicator.Location = Location;
            indicator.Size = Size;
            indicator.BringToFront();
        }

        /// <summary>
        /// Fires the MouseMove event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && indicator != null)
            {
                if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                {
                    // Splitter position plus mouse travel since the press. With Left 100, a press
                    // at X 1 and the mouse now at X 41, the result is 140. Positions out of range
                    // leave the indicator where it was.
                    int pos = Left + e.X - mouseDownPoint.X;
                    if (pos >= 0 && pos < Parent.Width - Width && pos >= MinSize)
                        indicator.Left = pos;
                }
                else
                {
                    int pos = Top + e.Y - mouseDownPoint.Y;
                    if (pos >= 0 && pos < Parent.Height - Height && pos >= MinSize)
                        indicator.Top = pos;
                }
            }
        }

        /// <summary>
        /// Fires the MouseUp event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (indicator == null) return;

            var resizable = GetResizableControl();
            if (resizable == null) return;
            
            // A Left dock grows the control by rightward travel: indicator at 140 and Left at 100
            // add 40 to the width. A Right dock grows it by leftward travel, and Top and Bottom do
            // the same with heights. Other docks change nothing but still raise the event.
            if (Dock == DockStyle.Left)
            {
                resizable.Width -= Left - indicator.Left;
            }
            else if (Dock == DockStyle.Right)
            {
                resizable.Width += Left - indicator.Left;
            }
            else if (Dock == DockStyle.Top)
            {
                resizable.Height -= Top - indicator.Top;
            }
            else if (Dock == DockStyle.Bottom)
            {
                resizable.Height += Top - indicator.Top;
            }
            indicator.Dispose();
            indicator = null;
            OnSplitterMoved(new SplitterEventArgs(0, 0, resizable.Width, resizable.Height));
        }
        #endregion Protected Methods

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Splitter"/> class.
        /// </summary>
        public Splitter()
        {
            // Goes through the Dock setter, which sets the vertical-split cursor and a width of 3.
            Dock = DockStyle.Left;
        }
        #endregion Public Constructors
    }
}
