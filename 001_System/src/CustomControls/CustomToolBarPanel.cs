/*
 * Lays out the panel inside a WPF ToolBar. When that ToolBar's Tag holds a Forms StatusStrip,
 * status labels marked Spring take up the width the other children leave free. Any other toolbar
 * uses the normal ToolBarPanel measure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;

namespace CustomControls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CustomToolBarPanel : ToolBarPanel
    {
        protected override Size MeasureOverride(Size constraint)
        {
            // The custom path is chosen by the templated parent's Tag, not by this panel's own
            // settings.
            if (TemplatedParent is System.Windows.Controls.ToolBar t && t.Tag is StatusStrip)
            {
                double totalWidth = 0;
                foreach (FrameworkElement child in InternalChildren)
                {
                    child.Measure(constraint);
                    ToolStripStatusLabel label = child.Tag as ToolStripStatusLabel;
                    // Spring labels are left out of the fixed total, so their own desired width
                    // does not shrink the space they receive.
                    if (!(label is null) && label.Spring)
                        continue;
                    totalWidth += child.DesiredSize.Width;
                }
                // Clamped at zero so an overfull strip gives springs zero width rather than a
                // negative one. For example, a constraint of 300 with fixed children of 120 leaves
                // 180, and every spring label gets the whole 180, not a share of it.
                var availableSize = Math.Max(constraint.Width - totalWidth, 0);
                foreach (FrameworkElement child in InternalChildren)
                {
                    ToolStripStatusLabel label = child.Tag as ToolStripStatusLabel;
                    if (label is null || !label.Spring)
                        continue;
                    child.Width = availableSize;
                    child.Height = constraint.Height;
                    child.Measure(new Size(child.Width, child.Height));
                }
                // The panel reports the full constraint as its size, so it claims all the space
                // offered.
                return constraint;
            }
            return base.MeasureOverride(constraint);
        }
    }
}
