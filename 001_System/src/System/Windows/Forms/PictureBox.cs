/*
 * Shows a System.Drawing image in a WPF Image element that sits inside a ContentControl, and that
 * ContentControl is the element handed to the base control. The Image setter converts the picture
 * through Helper.GetImage. The SizeMode setter maps the mode to the element's stretch and
 * alignment. Both setters then call UpdateAutoSize, so the control takes the picture's size
 * whichever of the two is set last.
 */
using System.ComponentModel;
using Media = System.Windows.Media;
using System.Windows.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows PictureBox control.
    /// </summary>
    public class PictureBox : Control, ISupportInitialize
    {
        #region Private Fields
        /// <summary>
        /// WPF element that draws the converted picture; the constructor makes it the content of
        /// the wrapper.
        /// </summary>
        private Controls.Image imageControl;
        /// <summary>
        /// Original image, kept so the getter returns it and UpdateAutoSize can read its pixel
        /// dimensions.
        /// </summary>
        private Drawing.Image image;
        /// <summary>
        /// Stored because Normal, CenterImage and AutoSize all map to Stretch.None, so the mode
        /// could not be read back from the element.
        /// </summary>
        private PictureBoxSizeMode sizeMode;
        #endregion Private Fields

        #region Protected Properties
        /// <summary>
        /// Gets the wrapped Image control.
        /// </summary>
        protected new ContentControl control { get; }
        #endregion Protected Properties

        #region Public Properties
        /// <summary>
        /// Gets or sets the displayed image.
        /// </summary>
        public Drawing.Image Image
        {
            get { return image; }
            set
            {
                image = value;
                imageControl.Source = Helper.GetImage(value, 0f, 0f);
                UpdateAutoSize();
            }
        }

        /// <summary>
        /// Gets or sets the size mode.
        /// </summary>
        public PictureBoxSizeMode SizeMode
        {
            get => sizeMode;
            set
            {
                sizeMode = value;
                // StretchImage fills both directions, Zoom keeps the aspect ratio, and every other
                // mode draws the picture at its natural size.
                imageControl.Stretch = sizeMode == PictureBoxSizeMode.StretchImage ? Media.Stretch.Fill :
                    sizeMode == PictureBoxSizeMode.Zoom ? Media.Stretch.Uniform :
                    Media.Stretch.None;
                if (sizeMode == PictureBoxSizeMode.Normal)
                {
                    imageControl.HorizontalAlignment = Windows.HorizontalAlignment.Left;
                    imageControl.VerticalAlignment = Windows.VerticalAlignment.Top;
                }
                else if (sizeMode == PictureBoxSizeMode.CenterImage)
                {
                    imageControl.HorizontalAlignment = Windows.HorizontalAlignment.Center;
                    imageControl.VerticalAlignment = Windows.VerticalAlignment.Center;
                }
                else
                {
                    // StretchImage, Zoom and AutoSize reach this branch; stretching the element
                    // leaves the drawn size to the Stretch value set above.
                    imageControl.HorizontalAlignment = Windows.HorizontalAlignment.Stretch;
                    imageControl.VerticalAlignment = Windows.VerticalAlignment.Stretch;
                }
                UpdateAutoSize();
            }
        }
        #endregion Public Properties

        #region Private Methods
        private void UpdateAutoSize()
        {
            if (SizeMode == PictureBoxSizeMode.AutoSize)
            {
                // A null image shrinks the control to 0 by 0; modes other than AutoSize leave the
                // size as it is.
                Width = Image == null ? 0 : Image.Width;
                Height = Image == null ? 0 : Image.Height;
            }
        }
        #endregion Private Methods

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
        /// Initializes a new instance of the <see cref="PictureBox"/> class.
        /// </summary>
        public PictureBox()
        {
            imageControl = new Controls.Image();
            control = new ContentControl();
            control.Content = imageControl;
            SetControl(control);
        }
        #endregion Public Constructors
    }
}
