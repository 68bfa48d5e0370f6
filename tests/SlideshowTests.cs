/*
 * Runs the whole screen saver on a temporary album. It checks which files are shown and in what
 * order, and that the timer steps on its own. It also checks the size filter, the welcome picture
 * and error item for an empty album, and that the /p preview mode exits at once as its own
 * process.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DigitalAlbumScreenSaver.Properties;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class SlideshowTests
    {
        [Fact]
        public void ShowsEveryPictureOfTheAlbumOncePerRoundAndStepsBothWays()
        {
            using (TestAlbum album = new TestAlbum())
            {
                // Three pictures at three depths; the backup in PhotoAlbumUndoFolder and the text
                // file must never be shown.
                List<string> pictures = new List<string> { album.Picture("a.jpg"), album.Picture("sub/b.bmp"), album.Picture("sub/deeper/c.jpg") };
                album.Picture("PhotoAlbumUndoFolder/backup.jpg");
                File.WriteAllText(Path.Combine(album.Folder, "notes.txt"), "not a picture");
                // One second per picture, so the timer step below comes well within the 3000 given
                // to Pump.
                Settings.Default.TimeInterval = 1;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                Label label = TestAlbum.Field<Label>(form, "imageName");

                List<string> shown = new List<string> { form.CurrentImage.ImageFile };
                // The label shows the full path of the shown file.
                Assert.Equal(shown[0], label.Text);
                Assert.NotNull(form.PictureBox.Image);
                form.Execute(PsAction.Next);
                shown.Add(form.CurrentImage.ImageFile);
                // The timer moves on by itself.
                Assert.True(TestAlbum.Pump(() => form.CurrentImage.ImageFile != shown[1], 3000));
                // The first item, one Next and one timer step give three items that, once sorted,
                // are exactly the three pictures.
                shown.Add(form.CurrentImage.ImageFile);
                shown.Sort();
                Assert.Equal(pictures, shown);

                // Stepping back, then forward and back again, lands on the same item.
                form.Execute(PsAction.Previous);
                string previous = form.CurrentImage.ImageFile;
                form.Execute(PsAction.Next);
                form.Execute(PsAction.Previous);
                Assert.Equal(previous, form.CurrentImage.ImageFile);

                form.Execute(PsAction.Exit);
                // Exit hides the form.
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void SkipsAPictureTooSmallForTheScreen()
        {
            using (TestAlbum album = new TestAlbum())
            {
                // With the ratio 5, a picture shows only when a fifth of its diagonal exceeds a
                // hundredth of the screen's: on a 1280x720 screen 20x20 is too small, 400x300 is not.
                string big = album.Picture("big.jpg", 400, 300);
                album.Picture("small.jpg", 20, 20);
                Settings.Default.ExcludeResolutionRatio = 5;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                // Every one of four steps shows big.jpg, so the small picture never appears.
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(big, form.CurrentImage.ImageFile);
                    form.Execute(PsAction.Next);
                }
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void WelcomePictureComesFirstAndAnEmptyAlbumShowsTheErrorMessage()
        {
            using (new TestAlbum())
            {
                Settings.Default.WelcomeScreen = true;
                Settings.Default.TimeInterval = 1;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                // While the welcome picture is up, no item is current, yet the picture box holds
                // an image.
                Assert.Null(form.CurrentImage);
                Assert.NotNull(form.PictureBox.Image);

                Label label = TestAlbum.Field<Label>(form, "imageName");
                // After a timer tick the empty album yields a PsExceptionImage, and the label
                // shows the retry message.
                Assert.True(TestAlbum.Pump(() => form.CurrentImage != null, 3000));
                Assert.Equal("No image file was found, will try again soon.", label.Text);
                Assert.IsType<PsExceptionImage>(form.CurrentImage);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void PreviewReturnsAtOnce()
        {
            // Program looks for "/c" in the whole command line, so the program runs from a folder
            // whose path holds none; it holds a space.
            string folder = Directory.CreateDirectory(Path.Combine(TestAlbum.NewFolder(), "a b")).FullName;
            // The folder holding the built assembly; every file in it is copied so the program
            // runs from the new folder.
            string built = Path.GetDirectoryName(typeof(ScreenSaverForm).Assembly.Location);
            foreach (string file in Directory.GetFiles(built))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // Runs under mono with /p from that folder; it must exit within 20 seconds with code
            // 0.
            ProcessStartInfo start = new ProcessStartInfo("mono", "DigitalAlbumScreenSaver.exe /p");
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            using (Process preview = Process.Start(start))
            {
                Assert.True(preview.WaitForExit(20000));
                Assert.Equal(0, preview.ExitCode);
            }
            // Removes the parent folder made by NewFolder, along with the copy.
            Directory.Delete(Path.GetDirectoryName(folder), true);
        }
    }
}
