/*
 * Checks the options dialog against Settings.Default. The dialog opens with the stored values, and
 * OK saves every field. OK raises AlbumFolderChanged only when the album folder differs from the
 * stored one, and Cancel stores nothing. Settings.Default.Reload reads the saved store again, so
 * the checks see what was persisted rather than values held only in memory.
 */
using System.Windows.Forms;
using DigitalAlbumScreenSaver.Properties;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class OptionsFormTests
    {
        /// <summary>
        /// Clicks a dialog button found by its field name.
        /// </summary>
        private static void Click(OptionsForm options, string button)
        {
            TestAlbum.Field<Button>(options, button).PerformClick();
        }

        [Fact]
        public void OkSavesEverySettingAndTellsOnlyOfAChangedFolder()
        {
            using (TestAlbum album = new TestAlbum())
            {
                string otherFolder = TestAlbum.NewFolder();
                int folderChanges = 0;
                OptionsForm options = new OptionsForm();
                options.AlbumFolderChanged += delegate { folderChanges++; };
                options.Show();
                // The dialog starts from the album folder that TestAlbum stored.
                Assert.Equal(album.Folder, TestAlbum.Field<TextBox>(options, "photoAlbumDirectory").Text);
                TestAlbum.Field<TextBox>(options, "photoAlbumDirectory").Text = otherFolder;
                // The undo folder is set to the same new folder, only to check that it is saved.
                TestAlbum.Field<TextBox>(options, "m_undoDirLabel").Text = otherFolder;
                TestAlbum.Field<CheckBox>(options, "pictureNameToggle").Checked = false;
                TestAlbum.Field<CheckBox>(options, "m_welcomeScreen").Checked = true;
                TestAlbum.Field<CheckBox>(options, "m_inclueRotateUndo").Checked = false;
                TestAlbum.Field<CheckBox>(options, "m_excludeVideos").Checked = true;
                TestAlbum.Field<CheckBox>(options, "m_cropToFit").Checked = true;
                TestAlbum.Field<NumericUpDown>(options, "m_timeInterval").Value = 42;
                TestAlbum.Field<NumericUpDown>(options, "m_excludeResolutionRatio").Value = 7;
                TestAlbum.Field<TrackBar>(options, "m_videoVolume").Value = -3000;
                // The combo box's values are VideoMode members, which OK stores as their int
                // value.
                TestAlbum.Field<ComboBox>(options, "m_videoMode").SelectedValue = VideoMode.StrechToFit;
                Click(options, "m_ok");

                // One OK with a new folder raises exactly one folder change.
                Assert.Equal(1, folderChanges);
                Settings.Default.Reload();
                Settings saved = Settings.Default;
                Assert.Equal(otherFolder, saved.PhotoAlbumDirectory);
                Assert.Equal(otherFolder, saved.UndoFolder);
                Assert.False(saved.DisplayImageName);
                Assert.True(saved.WelcomeScreen);
                Assert.False(saved.IncludeRotationUndo);
                Assert.True(saved.ExcludeVideos);
                Assert.True(saved.CropToFit);
                Assert.Equal(42, saved.TimeInterval);
                Assert.Equal(7, saved.ExcludeResolutionRatio);
                Assert.Equal(-3000, saved.VideoVolume);
                Assert.Equal((int)VideoMode.StrechToFit, saved.VideoMode);

                // The dialog shows the saved values; OK with the same folder tells of no change.
                options = new OptionsForm();
                options.AlbumFolderChanged += delegate { folderChanges++; };
                options.Show();
                // The reopened dialog reads back the saved interval and video mode.
                Assert.Equal(42, TestAlbum.Field<NumericUpDown>(options, "m_timeInterval").Value);
                Assert.Equal(VideoMode.StrechToFit, TestAlbum.Field<ComboBox>(options, "m_videoMode").SelectedValue);
                Click(options, "m_ok");
                // The folder now equals the stored one, so the count stays at 1.
                Assert.Equal(1, folderChanges);

                // Cancel saves nothing.
                options = new OptionsForm();
                options.Show();
                TestAlbum.Field<NumericUpDown>(options, "m_timeInterval").Value = 5;
                // Cancel follows a change of the interval to 5, yet the reloaded value is still
                // 42.
                Click(options, "m_cancel");
                Settings.Default.Reload();
                Assert.Equal(42, Settings.Default.TimeInterval);
                options.Close();
                // The other folder lies outside the album, so it is removed here.
                System.IO.Directory.Delete(otherFolder);
            }
        }
    }
}
