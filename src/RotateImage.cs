using System.Drawing;
using System.Drawing.Imaging;

namespace DigitalAlbumScreenSaver
{
    internal static class RotateImage
    {
        /// <summary>
        /// Rewrites the picture file turned or flipped, in its own format. The file is read into a
        /// copy first, so it is not locked when it is written.
        /// </summary>
        public static void FlipRotateFile(string file, RotateFlipType rotateFlipType)
        {
            Bitmap bitmap;
            ImageFormat format;
            using (Image image = Image.FromFile(file))
            {
                format = image.RawFormat;
                bitmap = new Bitmap(image);
            }
            using (bitmap)
            {
                bitmap.RotateFlip(rotateFlipType);
                bitmap.Save(file, format);
            }
        }
    }
}
