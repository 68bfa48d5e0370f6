/*
 * Shows a video file as an album item through DirectX playback, laid out inside the drawing
 * picture box. The constructor opens the file and sets the audio volume from settings. DrawInto
 * attaches the video to the picture box, places the box according to the VideoMode setting and
 * starts playback. Dispose releases the video and audio and docks the box to fill again.
 */
using System;
using System.Drawing;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    class PsVideo : PsImageBase
    {
        Video m_vi;
        Audio m_audio;

        public PsVideo(string name, PsImageCollection collection)
            : base(name, collection)
        {
            m_vi = new Video(ImageFile);
            m_audio = m_vi.Audio;
            m_audio.Volume = Properties.Settings.Default.VideoVolume;
        }

        public override void Dispose(PictureBox ctl)
        {
            m_vi.Dispose();
            m_audio.Dispose();
            // DrawInto may have undocked the box, so the next item starts from a box that fills
            // its parent.
            ctl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Offsets only along the axis with spare room. Example: a 640x480 video on a 1920x1080
        /// area gives ratios 0.333 and 0.444; height wins, the width becomes 1440, and X is (1920 -
        /// 1440) / 2 = 240.
        /// </summary>
        private Point ComputeLocation(Size screen)
        {
            Point location = new Point(0, 0);
            float widthRatio, heightRatio;
            widthRatio = (float)m_vi.Size.Width / screen.Width;
            heightRatio = (float)m_vi.Size.Height / screen.Height;
            if (heightRatio > widthRatio)
            {
                location.X = (screen.Width - (int)(m_vi.Size.Width / heightRatio)) / 2;
            }
            else
            {
                location.Y = (screen.Height - (int)(m_vi.Size.Height / widthRatio)) / 2;
            }
            return location;
        }

        /// <summary>
        /// Scales by the larger ratio so the whole video fits; in the example above, the size is
        /// 1440x1080.
        /// </summary>
        private Size ComputeSize(Size screen)
        {
            Size size = screen;
            float widthRatio, heightRatio;
            widthRatio = (float)m_vi.Size.Width / screen.Width;
            heightRatio = (float)m_vi.Size.Height / screen.Height;
            if (heightRatio > widthRatio)
            {
                size.Width = (int)(m_vi.Size.Width / heightRatio);
                size.Height = screen.Height;
            }
            else
            {
                size.Width = screen.Width;
                size.Height = (int)(m_vi.Size.Height / widthRatio);
            }
            return size;
        }

        public override void DrawInto(PsDrawData drawData)
        {
            PictureBox pictureBox;

            pictureBox = drawData.DrawingPictureBox;
            // Makes the picture box the window the video plays in.
            m_vi.Owner = pictureBox;
            // Read before the layout changes, so it is the full area available.
            Size ctlSize = pictureBox.Size;
            VideoMode videoMode;
            videoMode = (VideoMode)Properties.Settings.Default.VideoMode;
            // StrechToFit matches no case, so the box keeps its current layout.
            switch (videoMode)
            {
                case VideoMode.KeepAspectRatio:
                    
                    pictureBox.Dock = DockStyle.None;
                    pictureBox.Location = ComputeLocation(ctlSize);
                    pictureBox.Size = ComputeSize(ctlSize);
                    break;
                case VideoMode.CropToFit:
                    pictureBox.Dock = DockStyle.None;
                    Rectangle rc = ComputeCropToFit(m_vi.Size, ctlSize);
                    pictureBox.Location = rc.Location;
                    pictureBox.Size = rc.Size;
                    break;
            }
            m_vi.Play();
        }
        
        /// <summary>
        /// Videos are not rotated; both rotation overrides do nothing.
        /// </summary>
        public override void RotateClockwise()
        {
        }

        public override void RotateCounterClockwise()
        {
        }

        public override int Duration
        {
            get
            {
                // Math.Round rounds halves to even, so 2.5 becomes 2.
                return (int)Math.Round(m_vi.Duration);
            }
        }

        public override bool CanDisplay
        {
            get
            {
                // False when the ExcludeVideos setting is on.
                return !Properties.Settings.Default.ExcludeVideos;
            }
        }
    }
}
