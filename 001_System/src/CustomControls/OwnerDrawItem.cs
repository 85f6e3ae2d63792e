/*
 * Base element that renders an item through a Forms DrawItem handler. It draws into a GDI+ bitmap
 * at device-pixel size, turns that into a WPF image, and paints it over the element's bounds.
 * Changes to Value or to any of the three flag properties call InvalidateVisual, so the item is
 * drawn again with fresh state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Rectangle = System.Drawing.Rectangle;
using FlowDirection = System.Windows.FlowDirection;

namespace CustomControls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class OwnerDrawItem : System.Windows.Controls.Control
    {
        //notify change flag that causes re-draw
        public static readonly DependencyProperty IsSelectedChangedProperty =
            DependencyProperty.Register("IsSelectedChanged", typeof(Boolean), typeof(OwnerDrawItem), new UIPropertyMetadata(false, (o, e) => (o as OwnerDrawItem).InvalidateVisual()));
        /// <summary>
        /// The getters always return false. Only setting the dependency property matters: binding a
        /// state to it makes every change trigger a redraw through the callback.
        /// </summary>
        public bool IsSelectedChanged
        {
            get { return false; }
            set { SetValue(IsSelectedChangedProperty, value); }
        }
        public static readonly DependencyProperty IsEnabledChangedProperty =
               DependencyProperty.Register("IsEnabledChanged", typeof(Boolean), typeof(OwnerDrawItem), new UIPropertyMetadata(false, (o, e) => (o as OwnerDrawItem).InvalidateVisual()));
        public bool IsEnabledChanged
        {
            get { return false; }
            set { SetValue(IsEnabledChangedProperty, value); }
        }
        public static readonly DependencyProperty IsMouseOverChangedProperty =
                DependencyProperty.Register("IsMouseOverChanged", typeof(Boolean), typeof(OwnerDrawItem), new UIPropertyMetadata(false, (o, e) => (o as OwnerDrawItem).InvalidateVisual()));
        public bool IsMouseOverChanged
        {
            get { return false; }
            set { SetValue(IsMouseOverChangedProperty, value); }
        }
        /// <summary>
        /// Changing the bound value also redraws the item.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(object), typeof(OwnerDrawItem), new UIPropertyMetadata(null, (o, e) => (o as OwnerDrawItem).InvalidateVisual()));
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected void OnDrawItem(DrawingContext drawingContext, int index, Boolean isSelected, Boolean isEnabled, Boolean isMouseOver, Boolean comboboxEdit, DrawItemEventHandler drawItem)
        {
            // Zero-sized elements are skipped, since a bitmap with no width or height cannot be
            // created.
            if (ActualWidth == 0 || ActualHeight == 0)
                return;

            // Flags combine. A selected, hovered item in a disabled combo gets Selected, Disabled
            // and HotLight together.
            DrawItemState state = DrawItemState.Default;
            if (isSelected) state |= DrawItemState.Selected;
            if (!isEnabled) state |= DrawItemState.Disabled;
            if (isMouseOver) state |= DrawItemState.HotLight;
            if (comboboxEdit) state |= DrawItemState.ComboBoxEdit;

            double scale = System.Windows.Forms.Helper.GetDpiScale(this);

            // The bitmap is sized in device pixels. A 100 by 15 element at scale 1.5 becomes 150
            // by 22, because 22.5 is truncated. It is later drawn back into the logical size.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((Int32)(ActualWidth * scale), (Int32)(ActualHeight * scale)))
            {

                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                using (var font = System.Windows.Forms.Helper.GetFont(this))
                {
                    DrawItemEventArgs args = new DrawItemEventArgs(g, font, new Rectangle(0, 0, bitmap.Width, bitmap.Height), index, state);
                    // The handler receives the whole bitmap as its bounds, along with an index
                    // that may be -1.
                    drawItem(this, args);
                }


                // The image is made inside the using block, before the bitmap is disposed.
                var imagesource = System.Windows.Forms.Helper.GetImage(bitmap, 0, 0);

                // Under right-to-left layout, WPF mirrors the element's drawing. This flip about
                // ActualWidth turns the bitmap back, so the handler's text is not shown reversed.
                if (FlowDirection == FlowDirection.RightToLeft)
                    drawingContext.PushTransform(new MatrixTransform(-1, 0, 0, 1, ActualWidth, 0));
                drawingContext.DrawImage(imagesource, new Rect(0, 0, ActualWidth, ActualHeight));
            }
        }
    }
}
