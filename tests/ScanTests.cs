/*
 * Covers the album scan in PsPicture and the stepping order of PsImageCollection. It checks which
 * files the scan counts and that a folder which fails to list does not stop the scan. It also
 * checks that the collection shows each item once per round, steps back and forward, and drops
 * items that are removed or unreadable.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DigitalAlbumScreenSaver.Properties;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanTakesPicturesAndVideosButNothingOfTheUndoFolder()
        {
            using (TestAlbum album = new TestAlbum())
            {
                // Seven empty files at two depths, one of them inside PhotoAlbumUndoFolder and one
                // a text file. The scan counts three of them, and two once videos are excluded.
                foreach (string name in new string[] { "a.jpg", "b.BMP", "sub/c.avi", "sub/d.png", "sub/e.mov", "PhotoAlbumUndoFolder/f.jpg", "x.txt" })
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(album.Folder, name)));
                    File.WriteAllText(Path.Combine(album.Folder, name), "");
                }
                PsPicture scan = new PsPicture(album.Folder);
                scan.BuildDirectoryMapRecursively();
                Assert.Equal(3, scan.CurrentNumberOfImages());

                // A new PsPicture is built after the setting changes, and this scan runs with
                // videos excluded.
                Settings.Default.ExcludeVideos = true;
                scan = new PsPicture(album.Folder);
                scan.BuildDirectoryMapRecursively();
                Assert.Equal(2, scan.CurrentNumberOfImages());
            }
        }

        [Fact]
        public void AFolderWhoseListingFailsIsLeftOutAndTheScanEnds()
        {
            using (TestAlbum album = new TestAlbum())
            {
                album.Picture("a.jpg");
                // A folder removed after its parent was listed still reads as existing, and listing it throws.
                Directory.CreateDirectory(Path.Combine(album.Folder, "gone"));
                // The DirectoryInfo is taken before the delete, so it still names the folder.
                DirectoryInfo gone = new DirectoryInfo(album.Folder).GetDirectories()[0];
                gone.Delete();
                PsPicture scan = new PsPicture(album.Folder);
                // Placed straight into the scan's private waiting list, so the scan tries to list
                // the deleted folder.
                TestAlbum.Field<ArrayList>(scan, "m_waitingDirList").Add(gone);
                // Runs on a background thread with a 15 second limit, so a scan that never ends
                // fails the test instead of hanging it.
                Thread thread = new Thread(scan.BuildDirectoryMapRecursively);
                thread.IsBackground = true;
                thread.Start();
                bool ended = thread.Join(15000);
                // Stops the scan in either case before the checks.
                scan.Abort();
                Assert.True(ended);
                // The one picture in the album root is still counted.
                Assert.Equal(1, scan.CurrentNumberOfImages());
            }
        }

        [Fact]
        public void CollectionShowsEachPictureOncePerRoundStepsBackAndDropsTheRemoved()
        {
            using (TestAlbum album = new TestAlbum())
            {
                // A fixed seed gives the same order on every run.
                PsImageCollection collection = new PsImageCollection(new System.Random(7));
                List<string> pictures = new List<string>();
                for (int i = 0; i < 5; i++)
                {
                    pictures.Add(album.Picture("p" + i + ".jpg"));
                    collection.Add(new FileInfo(pictures[i]));
                }
                // A file that is no picture is dropped when its turn comes.
                File.WriteAllText(Path.Combine(album.Folder, "broken.jpg"), "not a picture");
                collection.Add(new FileInfo(Path.Combine(album.Folder, "broken.jpg")));

                List<string> round = new List<string>();
                for (int i = 0; i < 5; i++)
                {
                    // One round of five steps shows each of the five pictures once; the unreadable
                    // file is skipped on the way.
                    collection.OneForward();
                    round.Add(collection.Current().ImageFile);
                }
                List<string> sorted = new List<string>(round);
                sorted.Sort();
                Assert.Equal(pictures, sorted);

                // At the newest item the collection is not browsing. One step back shows round[3]
                // and starts browsing, and one step forward returns to round[4] and stops it.
                Assert.False(collection.IsBrowsing);
                collection.OneBackward();
                Assert.Equal(round[3], collection.Current().ImageFile);
                Assert.True(collection.IsBrowsing);
                collection.OneForward();
                Assert.Equal(round[4], collection.Current().ImageFile);
                Assert.False(collection.IsBrowsing);

                collection.OneForward();
                // The next step starts again with round[0].
                Assert.Equal(round[0], collection.Current().ImageFile);
                collection.RemoveCurrent();
                // Removing the current item moves to round[1], and the eight steps after that
                // never show round[0].
                Assert.Equal(round[1], collection.Current().ImageFile);
                for (int i = 0; i < 8; i++)
                {
                    collection.OneForward();
                    Assert.NotEqual(round[0], collection.Current().ImageFile);
                }
            }
        }
    }
}
