using System.Windows.Media;

namespace System.Windows.Forms
{
    /// <summary>
    /// The colours of tool strips, menus and their items. Each brush has a light default; a
    /// subclass overrides the ones it changes.
    /// </summary>
    public class ToolStripProfessionalRenderer : ToolStripRenderer
    {
        /// <summary>
        /// Each initializer runs per renderer, so every instance, subclasses too, builds its own
        /// default brushes, even those a subclass overrides.
        /// </summary>
        public virtual Brush ButtonArrowBackground { get; } = Brush("#FF404040");
        public virtual Brush ButtonCheckedBackground { get; } = Brush("#FFCCE4F7");
        public virtual Brush ButtonCheckedBorder { get; } = Brush("#FF005499");
        public virtual Brush ButtonMouseOverBackground { get; } = Brush("#FFE5F1FB");
        public virtual Brush ButtonMouseOverBorder { get; } = Brush("#FF0078D7");
        /// <summary>
        /// Colours are #AARRGGBB; a 00 alpha, as here, makes static buttons draw no visible
        /// background or border.
        /// </summary>
        public virtual Brush ButtonStaticBackground { get; } = Brush("#00FFFFFF");
        public virtual Brush ButtonStaticBorder { get; } = Brush("#00FFFFFF");
        public virtual Brush ComboBoxDisabledBackground { get; } = Brush("#FFF0F0F0");
        public virtual Brush ComboBoxDisabledBorder { get; } = Brush("#FFD9D9D9");
        public virtual Brush ComboBoxDisabledGlyph { get; } = Brush("#FFBFBFBF");
        public virtual Brush ComboBoxMouseOverBackground { get; } = Brush("#FFFFFFFF");
        public virtual Brush ComboBoxMouseOverBorder { get; } = Brush("#FF7EB4EA");
        public virtual Brush ComboBoxMouseOverGlyph { get; } = Brush("#FF000000");
        public virtual Brush ComboBoxStaticBackground { get; } = Brush("#FFFFFFFF");
        public virtual Brush ComboBoxStaticBorder { get; } = Brush("#FFACACAC");
        public virtual Brush ComboBoxStaticGlyph { get; } = Brush("#FF606060");
        public virtual Brush DisabledForeground { get; } = Brush("#FF838383");
        public virtual Brush Foreground { get; } = Brush("#FF000000");
        /// <summary>
        /// An alpha below FF lets the background underneath show through the check and highlight
        /// fills.
        /// </summary>
        public virtual Brush MenuItemCheckBackground { get; } = Brush("#3D26A0DA");
        public virtual Brush MenuItemCheckBorder { get; } = Brush("#FF26A0DA");
        public virtual Brush MenuItemHighlightBackground { get; } = Brush("#3D26A0DA");
        public virtual Brush MenuItemHighlightBorder { get; } = Brush("#FF26A0DA");
        public virtual Brush MenuMarginBackground { get; } = Brush("#FFE8E8E8");
        public virtual Brush MenuStaticBackground { get; } = Brush("#FFF0F0F0");
        public virtual Brush MenuStaticBorder { get; } = Brush("#FF999999");
        public virtual Brush MenuStripStaticBackground { get; } = Brush("#FFF5F6F7");
        public virtual Brush SeparatorDark { get; } = Brush("#FFD7D7D7");
        public virtual Brush StatusBarBackground { get; } = Brush("#FFF0F0F0");
        public virtual Brush StatusBarForeground { get; } = Brush("#FF000000");
        public virtual Brush TextBoxStaticBackground { get; } = Brush("#FFFFFFFF");
        public virtual Brush ToolBarBorder { get; } = Brush("#FFD7D7D7");
        public virtual Brush ToolBarGripDark { get; } = Brush("#FFA0A0A0");
        public virtual Brush ToolBarGripLight { get; } = Brush("#FFFFFFFF");
        public virtual Brush ToolBarHorizontalBackground { get; } = Brush("#FFF0F0F0");
        public virtual Brush ToolBarVerticalBackground { get; } = Brush("#FFF0F0F0");
        public virtual Brush TopLevelMenuItemDisabledForeground { get; } = Brush("#FF838383");
        public virtual Brush TopLevelMenuItemForeground { get; } = Brush("#FF000000");

        /// <summary>
        /// A frozen brush cannot be changed, and trying throws; it can be used from any thread. A
        /// malformed colour string throws while the renderer is being constructed, since every
        /// default is built in an initializer.
        /// </summary>
        private static Brush Brush(string color)
        {
            var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            brush.Freeze();
            return brush;
        }
    }
}
