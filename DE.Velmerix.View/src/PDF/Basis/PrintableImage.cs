/*
 * Printable object that draws an XImage scaled into its own position and size, then draws its
 * children.
 */
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class extends PrintableObject to represent to be printable images.
    /// </summary>
    public sealed class PrintableImage : PrintableObject
    {
        #region Private Fields

        private XImage image;

        #endregion

        #region Properties

        public XImage Image
        {
            get { return image; }
            set { image = value; }
        }

        #endregion

        #region Constructors

        public PrintableImage()
        {
            image = null;
        }

        public PrintableImage(XPoint position, XSize size, XImage image)
            : base(position, size)
        {
            this.image = image;
        }

        #endregion

        #region Public Methods

        public override void Print(XGraphics xGraphics)
        {
            // Without an image the method returns before anything is drawn, so children added to
            // an image-less object are not printed either.
            if (null == image)
            {
                return;
            }
            // The image is stretched to Size, so its aspect ratio is kept only if Size matches it.
            xGraphics.DrawImage(image, Position.X, Position.Y, Size.Width, Size.Height);

            PrintChildObjects(xGraphics);
        }

        #endregion
    }
}
