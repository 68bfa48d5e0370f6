/*
 * Checks how the screen saver handles videos: their placement, how long they stay up, a broken
 * video file, and a monitor power-off request. Each test builds a temporary album with TestAlbum,
 * shows the form, and drives it with Execute instead of waiting for the timer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DigitalAlbumScreenSaver.Properties;
using Microsoft.DirectX.AudioVideoPlayback;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class VideoTests
    {
        private static void StepTo<T>(ScreenSaverForm form)
        {
            // At most three Next steps, enough to reach either kind of item in these small albums.
            for (int i = 0; i < 3 && !(form.CurrentImage is T); i++)
                form.Execute(PsAction.Next);
            Assert.IsType<T>(form.CurrentImage);
        }

        [Fact]
        public void VideoIsPlacedByTheVideoModeAndStaysUpForItsLength()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Video("clip.avi", 640, 480, 40000, 90);
                album.Picture("after.jpg");
                Settings.Default.TimeInterval = 1;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                PictureBox box = form.PictureBox;
                Size screen = form.ClientSize;

                StepTo<PsVideo>(form);
                // 90 frames of 40 ms: 3.6 s, rounded to 4 s, longer than the interval.
                Assert.Equal(4000, TestAlbum.Field<Timer>(form, "m_timer").Interval);
                Assert.Equal(-2500, TestAlbum.Field<Audio>(form.CurrentImage, "m_audio").Volume);
                // Keep aspect ratio: centred, filling one side, in the video's shape.
                Assert.Equal(DockStyle.None, box.Dock);
                Assert.True(box.Width == screen.Width || box.Height == screen.Height);
                // Checks the 640×480 shape within one pixel of rounding. On a 1280×1024 screen the
                // box is 1280×960, and 1280·480 − 960·640 = 0.
                Assert.InRange(box.Width * 480 - box.Height * 640, -640, 640);
                // Centring within one pixel. With height 960 on a 1024-pixel screen, Top is 32, so
                // 64 + 960 − 1024 = 0.
                Assert.InRange(2 * box.Left + box.Width - screen.Width, -1, 1);
                Assert.InRange(2 * box.Top + box.Height - screen.Height, -1, 1);

                Settings.Default.VideoMode = (int)VideoMode.CropToFit;
                // Moves off the current video first. Otherwise StepTo would stop at once and the
                // new VideoMode would go untested.
                form.Execute(PsAction.Next);
                StepTo<PsVideo>(form);
                Assert.Equal(form.CurrentImage.ComputeCropToFit(new Size(640, 480), screen), box.Bounds);

                // A picture sets the box back to fill the screen, and the timer back to the
                // one-second TimeInterval.
                StepTo<PsImage>(form);
                Assert.Equal(DockStyle.Fill, box.Dock);
                Assert.Equal(screen, box.Size);
                Assert.Equal(1000, TestAlbum.Field<Timer>(form, "m_timer").Interval);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void AnAviThatIsNoVideoShowsTheErrorAndTheSlideshowGoesOn()
        {
            using (TestAlbum album = new TestAlbum())
            {
                File.WriteAllText(Path.Combine(album.Folder, "bad.avi"), "not a video");
                album.Picture("a.jpg");
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                Label label = TestAlbum.Field<Label>(form, "imageName");
                // Two steps at most, since the album holds only the broken file and one picture.
                for (int i = 0; i < 2 && !label.Text.Contains("bad.avi"); i++)
                    form.Execute(PsAction.Next);
                Assert.StartsWith("Not an AVI video file", label.Text);

                // The picture follows the error, so one bad file does not stop the slideshow.
                form.Execute(PsAction.Next);
                Assert.Equal(Path.Combine(album.Folder, "a.jpg"), label.Text);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void MonitorPowerOffEndsTheScreenSaverAtTheNextTick()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Picture("a.jpg");
                Settings.Default.TimeInterval = 1;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                Message powerOff = Message.Create(form.Handle, 0x0112, (IntPtr)0xF172, (IntPtr)2);
                form.MessagePassing(ref powerOff);
                // The request does not close the form at once, only at the next timer tick. Pump
                // waits up to 3000 for that.
                Assert.True(form.Visible);
                Assert.True(TestAlbum.Pump(() => !form.Visible, 3000));
            }
        }
    }
}
