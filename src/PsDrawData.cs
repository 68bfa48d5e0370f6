using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// What an item needs to draw itself: the picture box that shows it.
    /// </summary>
    internal class PsDrawData
    {
        private PictureBox m_pictureBox;

        public PsDrawData(PictureBox pictureBox)
        {
            m_pictureBox = pictureBox;
        }

        public PictureBox DrawingPictureBox
        {
            get { return m_pictureBox; }
        }
    }
}
