/*
 * Base class for drop-down buttons that holds bindable state: the orientation, whether the
 * drop-down is open, an image with its size, and a text label. It only registers dependency
 * properties with their defaults. None of them has a change callback, so nothing in this class
 * opens a drop-down or reacts when a value changes. Anything that uses these values must bind to
 * them or read them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CustomControls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DropDownButtonBase : ButtonBase
    {
        /// <summary>
        /// Defaults to false, so a button is not vertical unless this is set.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(DropDownButtonBase), new PropertyMetadata(false));

        /// <summary>
        /// Stores the open state only. Setting it opens or closes nothing here, so anything that
        /// shows a drop-down has to bind to it.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(DropDownButtonBase), new PropertyMetadata(false));

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// Defaults to null, which means no image.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(DropDownButtonBase), new PropertyMetadata(null));

        /// <summary>
        /// The width and height are separate properties, each 16 by default, so a non-square image
        /// can be sized.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(DropDownButtonBase), new PropertyMetadata(16D));

        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight", typeof(double), typeof(DropDownButtonBase), new PropertyMetadata(16D));

        /// <summary>
        /// Defaults to an empty string rather than null, so bindings read text even when it is
        /// unset.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(DropDownButtonBase), new PropertyMetadata(string.Empty));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }


    }
}
