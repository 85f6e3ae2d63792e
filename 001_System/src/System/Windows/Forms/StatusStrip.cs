using System.Windows.Controls.Primitives;

namespace System.Windows.Forms
{
    /// <summary>
    /// Status bar variant of ToolStrip: bottom-docked, no grip, no border, and only the horizontal
    /// background is themed.
    /// </summary>
    public class StatusStrip : ToolStrip
    {
        public bool SizingGrip { get; set; }

        /// <summary>
        /// Overrides the base theming rather than extending it, so border brush and grip colors are
        /// not set here.
        /// </summary>
        protected internal override void ApplyStyle(ToolStripProfessionalRenderer r)
        {
            control.Resources["ToolBarHorizontalBackground"] = r.StatusBarBackground;
        }


        public StatusStrip()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.Bottom;
            Padding = new Padding(6, 0, 6, 0);

            // The base constructor runs first, so its Dock = Top and (0,0,1,1) border are replaced
            // by the values below. With AutoSize off the strip keeps the Forms default height.
            AutoSize = false;
            Height = 22;
            control.BorderThickness = new Thickness(0);
        }

    }

}
