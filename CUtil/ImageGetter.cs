using System.IO;
using System.Reflection;
using System.Drawing;

namespace CUtil
{
    /// <summary>
    /// Handles generic symbol image resources.
    /// </summary>
    public class ImageGetter
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ImageGetter()
        {
        } // end constructor ImageGetter

        /// <summary>
        /// Returns a bitmap loaded from an embedded resource of the specified assembly, or null if the resource doesn't exist.
        /// </summary>
        /// <param name="assembly">Assembly.</param>
        /// <param name="imageName">Name of the image.</param>
        public static Bitmap GetBitmap(Assembly assembly, string imageName)
        {
            // Needs the full, case-sensitive manifest resource name. An unknown name gives null
            // here, not an exception.
            Stream imageStream = assembly.GetManifestResourceStream(imageName);
            Bitmap bitMap = null;
            if (imageStream != null)
            {
                // GDI+ may keep reading from this stream after the call, so the stream must stay
                // open while the image is in use.
                Image image = Image.FromStream(imageStream);
                // This is also null for images that are not bitmaps, such as metafiles.
                bitMap = image as Bitmap;
            }
            return bitMap;
        } // end function GetBitmap

    } // end class ImageGetter

} // end namespace CUtil
