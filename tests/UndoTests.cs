/*
 * Exercises PsUndo, the record of edits: entries are added, written with WriteData and read back
 * by a new PsUndo. The read-back drops entries whose file is missing, whose backup is missing, or
 * whose file is read only. While a file has a later edit, its earlier edits are skipped when
 * stepping, and undoing the later edit makes the earlier one reachable.
 */
using System.IO;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class UndoTests
    {
        [Fact]
        public void RecordIsReadBackWithEarlierEditsOfAFileSkippedAndInvalidOnesDropped()
        {
            using (TestAlbum album = new TestAlbum())
            {
                string a = album.Picture("a.bmp");
                string b = album.Picture("b.bmp");
                string deleted = Path.Combine(album.Folder, "deleted.bmp");
                string backup = album.Picture("backup.bmp");
                // Of the seven entries added below, the Delete survives even though its file does
                // not exist. The entries with a missing file, a missing backup or a read-only file
                // are dropped.
                PsUndo undo = new PsUndo();
                undo.Add(PsAction.RotateRight, a, backup);
                undo.Add(PsAction.RotateLeft, b, backup);
                undo.Add(PsAction.RotateLeft, a, backup);
                undo.Add(PsAction.Delete, deleted, backup);
                undo.Add(PsAction.RotateRight, Path.Combine(album.Folder, "missing.bmp"), backup);
                undo.Add(PsAction.RotateRight, b, Path.Combine(album.Folder, "missing.bmp"));
                // A read only file is dropped though it has another flag: here a leading dot adds Hidden.
                string readOnly = album.Picture(".read-only.bmp");
                File.SetAttributes(readOnly, FileAttributes.ReadOnly);
                undo.Add(PsAction.RotateRight, readOnly, backup);
                undo.WriteData();

                undo = new PsUndo();
                // ResetPosition starts at the newest kept entry, the Delete.
                undo.ResetPosition();
                Assert.Equal(PsAction.Delete, undo.CurrentUndoItem.Action);
                undo.Previous();
                Assert.Equal(a, undo.CurrentUndoItem.FileName);
                undo.Previous();
                Assert.Equal(b, undo.CurrentUndoItem.FileName);
                // The earlier rotation of a is flagged, so there is nothing before b.
                undo.Previous();
                Assert.Equal(b, undo.CurrentUndoItem.FileName);
                undo.Next();
                undo.Next();
                // Two steps forward from b return to the Delete, which is the last entry.
                Assert.True(undo.IsLastUndoItem);

                // Undoing the later rotation of a makes the earlier one reachable again.
                undo.Previous();
                // Undoes the left turn of a, which is current after one step back.
                undo.UndoCurrentItem();
                undo.Previous();
                Assert.Equal(a, undo.CurrentUndoItem.FileName);
                Assert.Equal(PsAction.RotateRight, undo.CurrentUndoItem.Action);
                // The right turn of a is now the oldest reachable entry.
                Assert.True(undo.IsFirstUndoItem);
            }
        }

        [Fact]
        public void UndoingTheOldestEditGoesOnToTheNextEditThatCanBeUndone()
        {
            using (TestAlbum album = new TestAlbum())
            {
                string a = album.Picture("a.bmp");
                string b = album.Picture("b.bmp");
                string backup = album.Picture("backup.bmp");
                PsUndo undo = new PsUndo();
                undo.Add(PsAction.RotateRight, b, backup);
                undo.Add(PsAction.RotateRight, a, backup);
                undo.Add(PsAction.RotateLeft, a, backup);
                // From the newest entry, the left turn of a, one step back skips the right turn of
                // a and reaches b.
                undo.ResetPosition();
                undo.Previous();
                Assert.Equal(b, undo.CurrentUndoItem.FileName);
                // Undoing b moves to the next entry that can be undone.
                undo.UndoCurrentItem();
                // The earlier rotation of a stays behind the later one.
                Assert.Equal(a, undo.CurrentUndoItem.FileName);
                Assert.Equal(PsAction.RotateLeft, undo.CurrentUndoItem.Action);
            }
        }
    }
}
