using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Forms
{
    /// <summary>
    /// A list of images that items pick by index.
    /// </summary>
    public class ImageList
    {
        /// <summary>
        /// The images, with their WPF versions kept in step in ImageSources.
        /// </summary>
        public class ImageCollection : Collection<Drawing.Image>
        {
            internal List<ImageSource> ImageSources { get; } = new List<ImageSource>();

            protected override void InsertItem(int index, Drawing.Image item)
            {
                base.InsertItem(index, item);
                ImageSources.Insert(index, Helper.GetImage(item));
            }

            protected override void SetItem(int index, Drawing.Image item)
            {
                base.SetItem(index, item);
                ImageSources[index] = Helper.GetImage(item);
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                ImageSources.RemoveAt(index);
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                ImageSources.Clear();
            }
        }

        public ImageCollection Images { get; } = new ImageCollection();

        /// <summary>
        /// The size the images are shown at, in pixels.
        /// </summary>
        public Drawing.Size ImageSize { get; set; } = new Drawing.Size(16, 16);
    }
}
