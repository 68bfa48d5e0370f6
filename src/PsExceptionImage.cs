using System.Drawing;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// Stands in for an item when there is nothing to show: the error picture, with the message as
    /// its label.
    /// </summary>
    internal class PsExceptionImage : PsImageBase
    {
        public PsExceptionImage(string message)
            : base(message, null)
        {
        }

        public override bool CanDisplay
        {
            get { return true; }
        }

        public override int Duration
        {
            get { return 0; }
        }

        public override void RotateClockwise()
        {
        }

        public override void RotateCounterClockwise()
        {
        }

        public override void Dispose(PictureBox ctl)
        {
        }

        public override void DrawInto(PsDrawData drawData)
        {
            drawData.DrawingPictureBox.Image = new Bitmap(Resource1.ErrorImage);
        }
    }
}
