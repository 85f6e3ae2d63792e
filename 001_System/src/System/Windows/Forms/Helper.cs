using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Windows.FontStyle;
using WpfControl = System.Windows.Controls.Control;

namespace System.Windows.Forms
{
    /// <summary>
    /// Conversions between the Forms types and their WPF counterparts. Sizes in Forms are pixels;
    /// WPF units times the DPI scale give pixels.
    /// </summary>
    public static class Helper
    {
        public static void AnimateOpacity(UIElement element, double from, double to, int milliseconds)
        {
            element.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(milliseconds)));
        }

        public static Media.Color GetColor(Color color)
        {
            return Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// A solid brush gives its colour; any other brush, or none, gives Color.Empty.
        /// </summary>
        public static Color GetColor(Brush brush)
        {
            if (brush is SolidColorBrush solid)
                return Color.FromArgb(solid.Color.A, solid.Color.R, solid.Color.G, solid.Color.B);
            return Color.Empty;
        }

        public static Brush GetBrush(Color color)
        {
            return new SolidColorBrush(GetColor(color));
        }

        public static void GetContentAlignment(ContentAlignment alignment, out Windows.HorizontalAlignment horizontal, out VerticalAlignment vertical)
        {
            var name = alignment.ToString();
            horizontal = name.EndsWith("Left") ? Windows.HorizontalAlignment.Left : name.EndsWith("Right") ? Windows.HorizontalAlignment.Right : Windows.HorizontalAlignment.Center;
            vertical = name.StartsWith("Top") ? VerticalAlignment.Top : name.StartsWith("Bottom") ? VerticalAlignment.Bottom : VerticalAlignment.Center;
        }

        public static Day GetDay(DayOfWeek day)
        {
            return (Day)Enum.Parse(typeof(Day), day.ToString());
        }

        public static DayOfWeek GetDayOfWeek(Day day)
        {
            return (DayOfWeek)Enum.Parse(typeof(DayOfWeek), day.ToString());
        }

        /// <summary>
        /// Pixels per WPF unit of the monitor the visual is on, for example 1.5 at 144 DPI.
        /// </summary>
        public static float GetDpiScale(Visual visual)
        {
            return (float)VisualTreeHelper.GetDpi(visual).DpiScaleX;
        }

        /// <summary>
        /// Font sizes in points are pixels at 96 DPI, as in Forms: a 16-unit WPF font at scale 1.5
        /// is 18 points.
        /// </summary>
        public static Font GetFont(float dpiScale, FontFamily family, double size, FontStyle style, FontWeight weight, bool underline, bool strikeout)
        {
            var fontStyle = Drawing.FontStyle.Regular;
            if (weight >= FontWeights.SemiBold)
                fontStyle |= Drawing.FontStyle.Bold;
            if (style != FontStyles.Normal)
                fontStyle |= Drawing.FontStyle.Italic;
            if (underline)
                fontStyle |= Drawing.FontStyle.Underline;
            if (strikeout)
                fontStyle |= Drawing.FontStyle.Strikeout;
            // The first family of a fallback list such as "Segoe UI, Arial".
            return new Font(family.Source.Split(',')[0].Trim(), (float)(size * dpiScale * 72 / 96), fontStyle, GraphicsUnit.Point);
        }

        /// <summary>
        /// The element's font, which the caller disposes.
        /// </summary>
        public static Font GetFont(WpfControl control)
        {
            return GetFont(GetDpiScale(control), control.FontFamily, control.FontSize, control.FontStyle, control.FontWeight, false, false);
        }

        /// <summary>
        /// The inverse of GetFont.
        /// </summary>
        public static void SetFont(Font font, float dpiScale, out FontFamily family, out double size, out FontStyle style, out FontWeight weight, out TextDecorationCollection decorations)
        {
            family = new FontFamily(font.FontFamily.Name);
            size = font.SizeInPoints * 96 / 72 / dpiScale;
            style = font.Italic ? FontStyles.Italic : FontStyles.Normal;
            weight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
            decorations = new TextDecorationCollection();
            if (font.Underline)
                decorations.Add(TextDecorations.Underline);
            if (font.Strikeout)
                decorations.Add(TextDecorations.Strikethrough);
        }

        /// <summary>
        /// A WPF copy of the image, null for null. dpiX and dpiY set the resolution of the copy; 0
        /// keeps the image's own.
        /// </summary>
        public static ImageSource GetImage(Drawing.Image image, float dpiX = 0, float dpiY = 0)
        {
            if (image == null)
                return null;
            using (var bitmap = new Bitmap(image.Width, image.Height, Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
                try
                {
                    var source = BitmapSource.Create(bitmap.Width, bitmap.Height,
                        dpiX > 0 ? dpiX : image.HorizontalResolution, dpiY > 0 ? dpiY : image.VerticalResolution,
                        PixelFormats.Bgra32, null, data.Scan0, data.Stride * data.Height, data.Stride);
                    source.Freeze();
                    return source;
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
        }

        public static KeyEventArgs GetKeyEventArgs(Input.KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            var keys = (Keys)KeyInterop.VirtualKeyFromKey(key);
            var modifiers = Keyboard.Modifiers;
            if ((modifiers & ModifierKeys.Control) != 0)
                keys |= Keys.Control;
            if ((modifiers & ModifierKeys.Shift) != 0)
                keys |= Keys.Shift;
            if ((modifiers & ModifierKeys.Alt) != 0)
                keys |= Keys.Alt;
            return new KeyEventArgs(keys);
        }

        public static MouseButtons GetMouseButton(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left: return MouseButtons.Left;
                case MouseButton.Right: return MouseButtons.Right;
                case MouseButton.Middle: return MouseButtons.Middle;
                case MouseButton.XButton1: return MouseButtons.XButton1;
                default: return MouseButtons.XButton2;
            }
        }

        /// <summary>
        /// The position relative to the element, in pixels. A button event reports its button; a
        /// move reports the pressed buttons.
        /// </summary>
        public static MouseEventArgs GetMouseEventArgs(UIElement element, Input.MouseEventArgs e)
        {
            var p = e.GetPosition(element);
            var scale = GetDpiScale(element);
            var buttons = MouseButtons.None;
            var clicks = 0;
            if (e is MouseButtonEventArgs be)
            {
                buttons = GetMouseButton(be.ChangedButton);
                clicks = be.ClickCount;
            }
            else
            {
                if (e.LeftButton == MouseButtonState.Pressed) buttons |= MouseButtons.Left;
                if (e.RightButton == MouseButtonState.Pressed) buttons |= MouseButtons.Right;
                if (e.MiddleButton == MouseButtonState.Pressed) buttons |= MouseButtons.Middle;
            }
            return new MouseEventArgs(buttons, clicks, (int)(p.X * scale), (int)(p.Y * scale));
        }

        /// <summary>
        /// The data, key state (Forms bits: 1 left button, 4 Shift, 8 Ctrl, 32 Alt), position in
        /// pixels and effects of a WPF drag.
        /// </summary>
        public static DragEventArgs GetDragEventArgs(UIElement element, Windows.DragEventArgs e)
        {
            var p = e.GetPosition(element);
            var scale = GetDpiScale(element);
            return new DragEventArgs(e.Data, (int)e.KeyStates, (int)(p.X * scale), (int)(p.Y * scale),
                (DragDropEffects)e.AllowedEffects, (DragDropEffects)e.Effects);
        }

        public static ScrollEventArgs GetScrollEventArgs(Controls.Primitives.ScrollEventArgs e, bool horizontal)
        {
            return new ScrollEventArgs((int)e.NewValue, horizontal);
        }

        public static Thickness PaddingToThickness(Padding padding)
        {
            return new Thickness(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }

        public static Padding ThicknessToPadding(Thickness thickness)
        {
            return new Padding((int)thickness.Left, (int)thickness.Top, (int)thickness.Right, (int)thickness.Bottom);
        }
    }
}
