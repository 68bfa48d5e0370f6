/*
 * Base for one displayable album file: subclasses draw, rotate and time it, while this class keeps
 * its path, derives a backup path in the undo folder, places a scaled picture on screen, and
 * copies or deletes the file.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
	/// <summary>
	/// IT would be an interface however there are some internal protected members
	/// </summary>
	internal abstract class PsImageBase
	{
		private string m_fileName;
		private string m_backupGuid;
		private PsImageCollection m_ImageCollection;

		private PsImageBase()
		{
			m_fileName = "";
			m_backupGuid = "";
		}

		protected PsImageBase(string name, PsImageCollection collection)
		{
			m_ImageCollection = collection;
			ImageFile = name;
		}

		public string BackupFileName
		{
			get
			{
				// If the name has no directory separator, the index is 0 and the whole name is used.
				int i = ImageFile.LastIndexOf(Path.DirectorySeparatorChar) + 1;
				// Example: for a path ending in b.jpg and a GUID g, the backup is the undo folder,
				// a separator, then g immediately followed by b.jpg.
				return PhotoAlbumOptions.The.BackupFilesUndoFolder + Path.DirectorySeparatorChar + m_backupGuid + ImageFile.Substring(i);
			}
		}

		public string ImageFile
		{
			get { return m_fileName; }
			set 
			{ 
				m_fileName = value;
				// A fresh GUID on every assignment changes the backup name, so a backup made
				// before the path is reassigned is no longer reached through it.
				m_backupGuid = System.Guid.NewGuid().ToString();
			}
		}

		public abstract int Duration { get; }
		public abstract void RotateClockwise();
		public abstract void RotateCounterClockwise();

		public abstract void Dispose(PictureBox ctl);
		public abstract void DrawInto(PsDrawData drawData);

		#region FitComputation
		/// <summary>
		/// Ratio of the two aspect ratios, always at least 1; when one shape is landscape and the
		/// other portrait the picture sides are swapped first. Example: screen 1600x900 and picture
		/// 900x1200 compare 1.333 with 1.778, giving 0.75, inverted to 1.333.
		/// </summary>
		public float CropFactor(float x1, float y1, float x2, float y2)
		{
			if (x1 > y1 && y2 > x2 || y1 > x1 && x2 > y2)
			{
				float t = x2;
				x2 = y2;
				y2 = t;
			}
			float result = (x2 / y2) / (x1 / y1);
			if (result < 1.0f)
				result = 1.0f / result;

			return result;
		}

		public Rectangle ComputeCropToFit(Size pic, Size screen)
		{
			float xAxisLimit = screen.Width;
			float yAxisLimit = screen.Height;
			float picWidth   = pic.Width;
			float picHeight  = pic.Height;

			float xRatio = xAxisLimit / picWidth;
			float yRatio = yAxisLimit / picHeight;

			int xStart;
			int yStart;

			float zoomRatio;

			float cropFactor = CropFactor(xAxisLimit, yAxisLimit, picWidth, picHeight);

			if (yRatio < xRatio)
			{
				// When orientations match, cropFactor equals the ratio gap, so the picture fills
				// the screen and the overflow is centred off-screen. Example: screen 1600x900,
				// picture 900x1200: ratios 1.778 and 0.75, gap 2.37 exceeds 1.333, zoom 1.0,
				// rectangle (350, -150, 900, 1200).
				zoomRatio = (xRatio / yRatio > cropFactor) ? yRatio * cropFactor : xRatio;

				xStart = (int)((xAxisLimit - picWidth  * zoomRatio) / 2.0f);
				yStart = (int)((yAxisLimit - picHeight * zoomRatio) / 2.0f);
			}
			else
			{
				zoomRatio = (yRatio / xRatio > cropFactor) ? xRatio * cropFactor : yRatio;

				xStart = (int)((xAxisLimit - picWidth  * zoomRatio) / 2.0f);
				yStart = (int)((yAxisLimit - picHeight * zoomRatio) / 2.0f);
			}

			int cropWidth  = (int)(picWidth  * zoomRatio);
			int cropHeight = (int)(picHeight * zoomRatio);

			return new Rectangle(xStart, yStart, cropWidth, cropHeight);
		}

		
		#endregion

		internal virtual void PrepareForEdit()
		{
		}

		/// <summary>
		/// File.Copy without the overwrite flag throws if the backup file already exists.
		/// </summary>
		public void CreateBakup()
		{
			File.Copy(ImageFile,BackupFileName);
		}

		public abstract bool CanDisplay { get; }

		public void DeleteBackup()
		{
			File.Delete(BackupFileName);
		}

		public void Delete()
		{
			File.Delete(ImageFile);
			// The collection removes its current entry, not the one passed, so this must run while
			// this item is current.
			m_ImageCollection.Remove(this);
		}
	}
}
