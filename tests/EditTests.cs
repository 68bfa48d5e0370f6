/*
 * Drives a shown ScreenSaverForm through Execute against a temporary album and checks the results
 * on disk. Rotations rewrite the picture and leave backups, and undo mode walks the edits newest
 * first and restores them. Deletion asks for confirmation, and a new album folder set in the
 * options dialog restarts the scan. Dialogs are answered ahead of time with TestAlbum.Answer.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DigitalAlbumScreenSaver.Properties;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Builds a fingerprint of the size followed by every pixel's ARGB value, row by row, so
        /// two states of a file compare equal only when the size and all pixels match. The bitmap
        /// is disposed before returning, which releases the file so the screen saver can rewrite
        /// it.
        /// </summary>
        private static string Pixels(string file)
        {
            StringBuilder pixels = new StringBuilder();
            using (Bitmap bitmap = new Bitmap(file))
            {
                pixels.Append(bitmap.Size);
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        pixels.Append(bitmap.GetPixel(x, y).ToArgb());
            }
            return pixels.ToString();
        }

        private static string UndoFolder(TestAlbum album)
        {
            return Path.Combine(album.Folder, "PhotoAlbumUndoFolder");
        }

        [Fact]
        public void RotationsAreRecordedAndUndoneBackToTheFirstPixels()
        {
            using (TestAlbum album = new TestAlbum())
            {
                string file = album.Picture("a.bmp");
                string first = Pixels(file);
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();

                // Turning right leaves the picture 60 wide and 80 tall, with a white top-right
                // pixel.
                form.Execute(PsAction.RotateRight);
                string turnedRight = Pixels(file);
                using (Bitmap turned = new Bitmap(file))
                {
                    Assert.Equal(new Size(60, 80), turned.Size);
                    Assert.Equal(Color.White.ToArgb(), turned.GetPixel(59, 0).ToArgb());
                }
                form.Execute(PsAction.RotateLeft);
                // A left turn after a right turn gives back exactly the first pixels, yet both
                // turns stay recorded as edits.
                Assert.Equal(first, Pixels(file));
                // There is one backup per rotation, each with a name ending in a.bmp.
                Assert.Equal(2, Directory.GetFiles(UndoFolder(album), "*a.bmp").Length);

                // Undo mode is entered from edit mode, so edit mode is switched on first.
                form.Execute(PsAction.ToggleEditMode);
                form.Execute(PsAction.ToggleUndoMode);
                // The newest edit comes first: the label names the file and the left turn.
                Assert.Equal("File:\"" + file + "\" - Undo operation: RotateLeft", TestAlbum.Field<Label>(form, "imageName").Text);
                // Undoing the left turn brings back the pixels from after the right turn; undoing
                // again brings back the first ones.
                form.Execute(PsAction.ExecuteUndo);
                Assert.Equal(turnedRight, Pixels(file));
                form.Execute(PsAction.ExecuteUndo);
                Assert.Equal(first, Pixels(file));
                // Nothing is left to undo: back to the edit strip.
                Assert.True(form.UndoEmpty);
                Assert.False(TestAlbum.Field<PsUndoForm>(form, "m_undo").Visible);
                Assert.True(TestAlbum.Field<PsEditForm>(form, "m_editForm").Visible);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void WithoutRotationUndoNoBackupIsLeft()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Picture("a.jpg");
                // Set before the screen saver starts, so the rotation below runs without rotation
                // undo.
                Settings.Default.IncludeRotationUndo = false;
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                form.Execute(PsAction.RotateLeft);
                Assert.Empty(Directory.GetFiles(UndoFolder(album), "*a.jpg"));
                Assert.True(form.UndoEmpty);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void DeleteAsksCancelKeepsAndOkDeletesAndIsUndoneAfterARestart()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Picture("a.jpg");
                album.Picture("b.jpg");
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                // Of a.jpg and b.jpg, whichever is shown first is the one deleted.
                string file = form.CurrentImage.ImageFile;
                // Kept so the restored file can be compared byte for byte.
                byte[] content = File.ReadAllBytes(file);

                // Cancel keeps the file, records nothing and leaves no backup.
                TestAlbum.Answer("Delete", delegate(Form confirm) { confirm.DialogResult = DialogResult.Cancel; });
                form.Execute(PsAction.Delete);
                Assert.True(File.Exists(file));
                // Cancel also keeps the same item on screen.
                Assert.Equal(file, form.CurrentImage.ImageFile);
                Assert.True(form.UndoEmpty);
                Assert.Empty(Directory.GetFiles(UndoFolder(album)));

                TestAlbum.Answer("Delete", delegate(Form confirm) { confirm.DialogResult = DialogResult.OK; });
                form.Execute(PsAction.Delete);
                Assert.False(File.Exists(file));
                // Once the shown file is deleted, the slideshow moves to the other picture.
                Assert.NotEqual(file, form.CurrentImage.ImageFile);
                form.Execute(PsAction.Exit);

                // A fresh screen saver reads the undo record back, so the deletion can still be
                // undone after exiting.
                form = TestAlbum.ShowScreenSaver();
                form.Execute(PsAction.ToggleEditMode);
                form.Execute(PsAction.ToggleUndoMode);
                form.Execute(PsAction.ExecuteUndo);
                Assert.Equal(content, File.ReadAllBytes(file));
                Assert.True(form.UndoEmpty);
                form.Execute(PsAction.Exit);
            }
        }

        [Fact]
        public void OptionsWithAnotherAlbumFolderRestartTheScanThere()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Picture("old.jpg");
                string newFolder = TestAlbum.NewFolder();
                // album.Picture writes each picture into the album folder and the copies go to the
                // new folder. Only the new folder's two pictures can pass the checks below, which
                // proves the scan moved.
                File.Copy(album.Picture("new1.bmp"), Path.Combine(newFolder, "new1.bmp"));
                File.Copy(album.Picture("new2.jpg"), Path.Combine(newFolder, "new2.jpg"));
                ScreenSaverForm form = TestAlbum.ShowScreenSaver();
                form.Execute(PsAction.ToggleEditMode);

                TestAlbum.Answer("Photo Album Options", delegate(Form options)
                {
                    TestAlbum.Field<TextBox>(options, "photoAlbumDirectory").Text = newFolder;
                    TestAlbum.Field<Button>(options, "m_ok").PerformClick();
                });
                form.Execute(PsAction.OpenOptions);
                // Four steps over two pictures wrap around, and every item stays in the new
                // folder.
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(newFolder, Path.GetDirectoryName(form.CurrentImage.ImageFile));
                    form.Execute(PsAction.Next);
                }
                form.Execute(PsAction.Exit);
                // The new folder lies outside the album, so it is removed here.
                Directory.Delete(newFolder, true);
            }
        }
    }
}
