using System.Windows.Controls.Primitives;

namespace System.Windows.Forms
{
    /// <summary>
    /// The WPF popup that shows a drop-down's items.
    /// </summary>
    internal interface IPopupWrapper
    {
        event EventHandler Opened;
        event EventHandler Closed;

        bool IsOpen { get; set; }
        PlacementMode Placement { get; set; }
        UIElement PlacementTarget { get; set; }
        double HorizontalOffset { get; set; }
        double VerticalOffset { get; set; }

        void AddChild(Control child);
        void RemoveChild(Control child);
        void SetChildIndex(Control child, int index);
        void ApplyStyle(ToolStripProfessionalRenderer r);

        /// <summary>
        /// Makes the popup take the placement target's DPI before it opens.
        /// </summary>
        void FixupDpi();
    }
}
