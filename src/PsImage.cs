using System;
using System.Drawing;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// A picture file (.jpg, .bmp) of the album.
    /// </summary>
    internal class PsImage : PsImageBase
    {
        private Image m_image;

        public PsImage(string name, PsImageCollection collection)
            : base(name, collection)
        {
        }

        /// <summary>
        /// The picture, loaded once into a copy so that the file is not kept locked.
        /// </summary>
        private Image LoadedImage
        {
            get
            {
                if (m_image == null)
                {
                    using (Image file = Image.FromFile(ImageFile))
                    {
                        m_image = new Bitmap(file);
                    }
                }
                return m_image;
            }
        }

        public override bool CanDisplay
        {
            get
            {
                try
                {
                    return PhotoAlbumOptions.The.CheckResolution(LoadedImage.Size);
                }
                catch (Exception)
                {
                    // Missing, or not a picture.
                    return false;
                }
            }
        }

        public override int Duration
        {
            get { return 0; }
        }

        public override void RotateClockwise()
        {
            RotateImage.FlipRotateFile(ImageFile, RotateFlipType.Rotate90FlipNone);
        }

        public override void RotateCounterClockwise()
        {
            RotateImage.FlipRotateFile(ImageFile, RotateFlipType.Rotate270FlipNone);
        }

        /// <summary>
        /// The box keeps showing the picture until the next item replaces it.
        /// </summary>
        public override void Dispose(PictureBox ctl)
        {
        }

        /// <summary>
        /// With CropToFit, the picture is drawn into a screen sized copy at the ComputeCropToFit
        /// rectangle, so that the overflow is cropped.
        /// </summary>
        public override void DrawInto(PsDrawData drawData)
        {
            PictureBox pictureBox = drawData.DrawingPictureBox;
            if (!Properties.Settings.Default.CropToFit)
            {
                pictureBox.Image = LoadedImage;
                return;
            }
            Bitmap fitted = new Bitmap(pictureBox.Width, pictureBox.Height);
            using (Graphics graphics = Graphics.FromImage(fitted))
            {
                graphics.DrawImage(LoadedImage, ComputeCropToFit(LoadedImage.Size, pictureBox.Size));
            }
            pictureBox.Image = fitted;
        }
    }
}
