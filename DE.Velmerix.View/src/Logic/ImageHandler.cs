using DE.Velmerix.Interfaces.MeasureDataProvider;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DE.Velmerix.View.Properties;

namespace DE.Velmerix.View.Logic {

    /// <summary>
    /// Helper class to handle image addition
    /// </summary>
    public static class ImageHandler {
        /// <summary>
        /// The popup menu image list.
        /// </summary>
        private static readonly ImageList popupMenuImageList = new ImageList();

        /// <summary>
        /// The treeview image list.
        /// </summary>
        private static readonly ImageList _treeViewImageList = new ImageList();

        /// <summary>
        /// Image dictionary with id to index map.
        /// </summary>
        private static readonly Dictionary<string, int> _imageDictionaryIdIndexMap = new Dictionary<string, int>();
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the treeview image list.
        /// </summary>
        /// <value>
        /// The treeview image list.
        /// </value>
        public static ImageList TreeViewImageList {
            get {
                return _treeViewImageList;
            }
        }

        /// <summary>
        /// Gets the popup menu image list.
        /// </summary>
        /// <value>
        /// The popup menu image list.
        /// </value>
        public static ImageList PopupMenuImageList {
            get {
                return popupMenuImageList;
            }
        }

        /// <summary>
        /// Initializes static members of the <see cref="ImageHandler"/> class.
        /// </summary>
        static ImageHandler() {
            // These two fixed icons occupy tree indices 0 and 1, which is why configuration images
            // start at index 2.
            _treeViewImageList.Images.Add(Resources.icon_show_diagrams);
            _treeViewImageList.Images.Add(Resources.icon_graph);

            popupMenuImageList.Images.Add(Resources.icon_graph_add);
            popupMenuImageList.Images.Add(Resources.icon_delete);
            popupMenuImageList.Images.Add(Resources.icon_expand);
            popupMenuImageList.Images.Add(Resources.icon_expand_all);
            popupMenuImageList.Images.Add(Resources.icon_collapse);
            popupMenuImageList.Images.Add(Resources.icon_edit_text);
            popupMenuImageList.Images.Add(Resources.icon_edit_comment);
            popupMenuImageList.Images.Add(Resources.icon_edit_display_range);
        }

        /// <summary>
        /// Gets the image index.
        /// </summary>
        /// <param name="imageId">The image identifier.</param>
        /// <returns>The index of the image in the treeview image list.</returns>
        public static int GetImageIndex(string imageId) {
            int imageIndex;

            // A null imageId makes TryGetValue throw ArgumentNullException instead of reaching the
            // logged error.
            if (_imageDictionaryIdIndexMap.TryGetValue(imageId, out imageIndex)) {
                return imageIndex;
            }

            Logger.Error("ImageId not found");
            throw new ImageHandlerException("ImageId not found");

        }

        /// <summary>
        /// Bytes to icon.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>The icon read from the bytes.</returns>
        private static Icon BytesToIcon(byte[] bytes) {
            // The icon is created from the stream before disposal; it is then converted to a
            // bitmap at once by the caller.
            using (MemoryStream stream = new MemoryStream(bytes)) {
                return new Icon(stream);
            }
        }

        /// <summary>
        /// Initializes the image maps.
        /// </summary>
        /// <param name="measurementConfiguration">The measurement configuration.</param>       
        public static void InitializeImageMaps(MeasurementConfigurationType measurementConfiguration) {
            ImageType[] definedImages = measurementConfiguration.DefinedImages;
            // Must equal the number of fixed images added in the static constructor, or map
            // indices point at the wrong image.
            int imageIndex = 2;

            // Calling this a second time appends the images again and throws on the first repeated
            // image ID, because the map is never cleared.
            foreach (ImageType element in definedImages) {
                Icon icon = BytesToIcon(element.Image);
                Bitmap tem = icon.ToBitmap();
                icon.Dispose();
                _treeViewImageList.Images.Add(tem);
                _imageDictionaryIdIndexMap.Add(element.ImageId, imageIndex);
                imageIndex++;

            }
        }
    }

    /// <summary>
    /// ImageHandlerException
    /// </summary>
    public class ImageHandlerException : Exception {

        /// <summary>
        /// Constructor of the image handler exception
        /// </summary>
        /// <param name="message">The exception message.</param>
        public ImageHandlerException(string message)
            : base(message) {
        }
    }
}
