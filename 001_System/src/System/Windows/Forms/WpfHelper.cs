using System.Windows.Media;

namespace System.Windows.Forms
{
    /// <summary>
    /// Visual tree helpers.
    /// </summary>
    public static class WpfHelper
    {
        /// <summary>
        /// The nearest visual parent of type T, or null when there is none.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
                if (parent is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// The element's bounds in the coordinates of relativeTo.
        /// </summary>
        public static Rect BoundsRelativeTo(FrameworkElement element, Visual relativeTo)
        {
            return element.TransformToVisual(relativeTo).TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));
        }
    }
}
