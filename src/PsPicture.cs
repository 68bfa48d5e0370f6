using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections;

namespace DigitalAlbumScreenSaver
{
	internal class PsPicture
	{
		private bool m_ForceAbort;
		private ArrayList m_waitingDirList;
		private ArrayList m_notFoundDirList;
		private PsImageCollection m_imageFiles;
		private Random m_rand;

		/// <summary>
		/// Initializes the PsPicture by a specific directory or network path
		/// </summary>
		public PsPicture(string photoDirectory)
		{
			m_rand  = new Random();
			m_waitingDirList = new ArrayList();
			m_notFoundDirList = new ArrayList();
			m_ForceAbort = false;

			m_waitingDirList.Add(new DirectoryInfo(photoDirectory));
			m_imageFiles = new PsImageCollection(m_rand);
		}

		public bool IsFirstImageBrowsed
		{
			get{ return m_imageFiles.CurrentIndex == 0; }
		}


		public void NextImage()
		{
			m_imageFiles.OneForward(); 
		}

		public PsImageBase CurrentImage()
		{
			return m_imageFiles.Current();
		}

		public void PreviousImage()
		{
			m_imageFiles.OneBackward();
		}

		public void RemoveCurrentImage()
		{
			m_imageFiles.RemoveCurrent();
		}

		public void BuildDirectoryMapRecursively()
		{
			try
			{
				bool scan;
				do
				{
					// The abort flag is checked before each folder, so Abort only takes effect
					// between folders, never in the middle of one.
					scan = !m_ForceAbort && ScanForMore();
				}
				while(scan);
			}
			catch (ThreadAbortException )
			{
				// Do nothing
			}
			catch (Exception ex)
			{
				PhotoAlbumOptions.The.WriteToDebugFile("Warining - failed to access file system: " + ex.Message);
				// After any file system error the scan goes on from the current lists after a
				// pause, without the folder that failed; each retry adds a stack frame.
				Thread.Sleep(5000);
				BuildDirectoryMapRecursively();
			}
		}

		private bool ScanForMore()
		{
			if(m_waitingDirList.Count == 0)
				return false;

			// Picking a random pending folder rather than the first one spreads early images
			// across the whole tree instead of filling up from one branch.
			// The folder leaves the queue before its scan, so a folder whose listing throws is
			// not picked again.
			int pos = m_rand.Next(m_waitingDirList.Count);
			DirectoryInfo dir = (DirectoryInfo)m_waitingDirList[pos];
			m_waitingDirList.RemoveAt(pos);
			bool success = ScanOneDirectory(dir);
			if(!success)
			{
				m_notFoundDirList.Add(dir);
			}			

			// Once every reachable folder is scanned, the folders that failed are queued again
			// after a pause; the scan then keeps looping until Abort is called or all of them
			// become reachable.
			if (m_waitingDirList.Count == 0 && m_notFoundDirList.Count > 0)
			{
				Thread.Sleep(5000);
				PhotoAlbumOptions.The.WriteToDebugFile(
					"Trying to scan the disk again. Some folders were not find. Check network connection.");
				m_waitingDirList.AddRange(m_notFoundDirList);
				m_notFoundDirList.Clear();
				// Refresh makes Exists query the file system again instead of returning the cached
				// result from the failed attempt.
				foreach (DirectoryInfo di in m_waitingDirList)
					di.Refresh();
			}

			return true;
		}

		private bool ScanOneDirectory(DirectoryInfo dir)
		{
			PhotoAlbumOptions.The.
				WriteToDebugFile("- Scanning " + dir.FullName);
      if (!dir.Exists)
        return false; // intermittent network errors

			// Subfolders are queued before the folder's own files are added, so the undo folder's
			// children are still walked even though its files are skipped.
			m_waitingDirList.AddRange(dir.GetDirectories("*", SearchOption.TopDirectoryOnly));
			AddFolder(dir);
      return true;
		}

		public int CurrentNumberOfImages()
		{
			return m_imageFiles.Count;
		}

		public void Abort()
		{
			m_ForceAbort = true;
		}

		private void AddFolder(DirectoryInfo dir)
		{
			if(PhotoAlbumOptions.The.IsUndoFolder(dir))
				return;

				PhotoAlbumOptions.The.WriteToDebugFile("  Getting image files number on the scanned directory");
				GetFileInDir(dir);
				PhotoAlbumOptions.The.WriteToDebugFile("  After scanning there are " + m_imageFiles.Count.ToString() + " images.");
		}

		private void GetFileInDir(DirectoryInfo dir)
		{
			FileInfo[] allFiles = dir.GetFiles("*.*");
			foreach(FileInfo file in allFiles)
			{
				// Only these extensions are collected, so the .mov branch in the collection is not
				// reached through this scan.
				if(file.Extension.ToLower() == ".jpg" ||
					file.Extension.ToLower() == ".bmp" ||
					(file.Extension.ToLower() == ".avi" && !DigitalAlbumScreenSaver.Properties.Settings.Default.ExcludeVideos))
				{
					m_imageFiles.Add(file);
				}
			}
		}
	}
}
