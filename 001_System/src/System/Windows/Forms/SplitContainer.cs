using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows SplitContainer control.
    /// </summary>
    public class SplitContainer : ContainerControl, ISupportInitialize
    {
        #region Private Fields
        private Orientation orientation;
        #endregion Private Fields

        #region Private Properties
        private Splitter Splitter
        {
            get;
        }
        #endregion Private Properties

        #region Public Properties
        /// <summary>
        /// Gets the first panel.
        /// </summary>
        public SplitterPanel Panel1 { get; }

        /// <summary>
        /// Gets the second panel.
        /// </summary>
        public SplitterPanel Panel2 { get; }

        /// <summary>
        /// Gets or sets the minimum size of the first panel.
        /// </summary>
        public int Panel1MinSize { get; set; }

        /// <summary>
        /// Gets or sets the minimum size of the second panel.
        /// </summary>
        public int Panel2MinSize { get; set; }

        /// <summary>
        /// Gets or sets the splitter orientation.
        /// </summary>
        public Forms.Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    // Suspend and resume bracket the three dock changes so they apply together.
                    SuspendLayout();

                    if (value == Orientation.Vertical)
                    {
                        // FixedPanel is derived from Panel1.Dock, so it is read here before the
                        // docks are reassigned below.
                        if (FixedPanel == FixedPanel.Panel2)
                        {
                            Panel1.Dock = DockStyle.Fill;
                            Splitter.Dock = DockStyle.Right;
                            Panel2.Dock = DockStyle.Right;
                        }
                        else
                        {
                            Panel1.Dock = DockStyle.Left;
                            Splitter.Dock = DockStyle.Left;
                            Panel2.Dock = DockStyle.Fill;
                        }
                        // Changing orientation resets the splitter thickness to 3, discarding any
                        // custom SplitterWidth.
                        Splitter.Width = 3;
                    }
                    else
                    {
                        if (FixedPanel == FixedPanel.Panel2)
                        {
                            Panel1.Dock = DockStyle.Fill;
                            Splitter.Dock = DockStyle.Bottom;
                            Panel2.Dock = DockStyle.Bottom;
                        }
                        else
                        {
                            Panel1.Dock = DockStyle.Top;
                            Splitter.Dock = DockStyle.Top;
                            Panel2.Dock = DockStyle.Fill;
                        }
                        Splitter.Height = 3;
                    }
                    ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the splitter position.
        /// </summary>
        public int SplitterDistance
        {
            // The distance is Panel1's extent along the split axis.
            get { return Orientation == Orientation.Vertical ? Panel1.Width : Panel1.Height; }
            set
            {
                // With Panel1 fixed, its size is set directly. Otherwise Panel2 takes the
                // remainder: Width 300, distance 100 and splitter 3 give Panel2.Width 197.
                if (Orientation == Orientation.Vertical)
                {
                    if (FixedPanel == FixedPanel.Panel1)
                        Panel1.Width = value;
                    else
                        Panel2.Width = Width - value - Splitter.Width;
                }
                else
                {
                    if (FixedPanel == FixedPanel.Panel1)
                        Panel1.Height = value;
                    else
                        Panel2.Height = Height - value - Splitter.Height;
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed panel.
        /// </summary>
        public FixedPanel FixedPanel
        {
            // No field is stored. Panel1 docked Fill means Panel2 is fixed, and any other dock
            // reports Panel1.
            get { return Panel1.Dock == DockStyle.Fill ? FixedPanel.Panel2 : FixedPanel.Panel1; }
            set
            {
                // Values other than Panel1 or Panel2 change nothing.
                if (value == FixedPanel.Panel1)
                {
                    Panel1.Dock = Orientation == Orientation.Vertical ? DockStyle.Left : DockStyle.Top;
                    // The splitter docks on the same side as the fixed panel, so it sits between
                    // the fixed panel and the fill panel and Splitter resizes the fixed one.
                    Splitter.Dock = Panel1.Dock;
                    Panel2.Dock = DockStyle.Fill;
                    // The fill panel goes to index 0 and the fixed panel to index 2, leaving the
                    // splitter between them in child order.
                    Controls.SetChildIndex(Panel1, 2);
                    Controls.SetChildIndex(Panel2, 0);
                }
                else if (value == FixedPanel.Panel2)
                {
                    Panel2.Dock = Orientation == Orientation.Vertical ? DockStyle.Right : DockStyle.Bottom;
                    Splitter.Dock = Panel2.Dock;
                    Panel1.Dock = DockStyle.Fill;
                    Controls.SetChildIndex(Panel1, 0);
                    Controls.SetChildIndex(Panel2, 2);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the first panel is collapsed.
        /// </summary>
        public bool Panel1Collapsed
        {
            get { return !Panel1.Visible; }
            set
            {
                // Collapsing either panel also hides the splitter.
                Panel1.Visible = !value;
                Splitter.Visible = !value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the second panel is collapsed.
        /// </summary>
        public bool Panel2Collapsed
        {
            get { return !Panel2.Visible; }
            set
            {
                Panel2.Visible = !value;
                Splitter.Visible = !value;
            }
        }

        /// <summary>
        /// Gets or sets the splitter width.
        /// </summary>
        public int SplitterWidth
        {
            get { return Orientation == Forms.Orientation.Vertical ? Splitter.Width : Splitter.Height; }
            set
            {
                // The splitter's thickness runs along the split axis: width for Vertical, height
                // for Horizontal.
                if (Orientation == Forms.Orientation.Vertical)
                    Splitter.Width = value;
                else
                    Splitter.Height = value;
            }
        }

        /// <summary>
        /// Returns or sets the background color.
        /// </summary>
        public override Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // The splitter shares the container's background colour.
                Splitter.BackColor = value;
            }
        }

        /// <summary>
        /// Occurs when the splitter was moved.
        /// </summary>
        public event SplitterEventHandler SplitterMoved;
        #endregion Public Properties

        #region Protected Methods
        /// <summary>
        /// Fires the SplitterMoved event.
        /// </summary>
        protected virtual void OnSplitterMoved(SplitterEventArgs e)
        {
            SplitterMoved?.Invoke(this, e);
        }
        #endregion Protected Methods

        #region Public Methods
        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
        }
        #endregion Public Methods

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitContainer"/> class.
        /// </summary>
        public SplitContainer()
        {
            SetContentControl(new ContentControl());
            Panel1 = new SplitterPanel();
            Splitter = new Splitter();
            Splitter.Width = 3;
            Panel2 = new SplitterPanel();
            // Added in the order Panel2, Splitter, Panel1; FixedPanel below reorders their
            // indices.
            Controls.AddRange(new System.Windows.Forms.Control[] { Panel2, Splitter, Panel1 });

            // Orientation is set before FixedPanel because FixedPanel chooses Left or Top from the
            // current orientation.
            Orientation = Forms.Orientation.Vertical;
            FixedPanel = FixedPanel.Panel1;

            // patch events
            Splitter.SplitterMoved += (s, e) =>
            {
                // Re-raised with the splitter's arguments, so subscribers see this container as
                // the sender.
                OnSplitterMoved(e);
            };
        }
        #endregion Public Constructors
    }
}
