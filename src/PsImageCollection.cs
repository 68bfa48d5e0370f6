/*
 * Hands out found files in a random order built lazily: each forward step onto the browse frontier
 * swaps a random unplaced entry into that slot, so slots before the frontier form a fixed history
 * that can be stepped back through. Removed entries become null slots, keeping indices valid, and
 * lookups skip them in the last direction of travel. Current keeps building items and removing
 * undisplayable ones until one can be shown.
 */
using System;
using System.IO;
using System.Collections;
using DigitalAlbumScreenSaver;

namespace DigitalAlbumScreenSaver
{
	internal class PsImageCollection
	{
		private ArrayList m_images;
		private int m_currentPic;
		/// <summary>
		/// Number of leading slots already placed in shuffled order.
		/// </summary>
		private int m_browsePosition;
		private int m_direction;
		private Random m_rand;

		public PsImageCollection(Random rnd)
		{
			m_images  = (ArrayList.Synchronized(new ArrayList(10000)));
			m_currentPic = -1;
			m_browsePosition = 0;
			m_direction = 1; // forward
			m_rand = rnd;
		}

		public bool IsBrowsing
		{
			// Example: with 5 slots placed, index 3 means the user has stepped back, while index 4
			// is the newest placed entry.
			get { return m_currentPic < m_browsePosition - 1; }
		}

		public int Count
		{
			get{ return m_images.Count; }
		}

		public int CurrentIndex
		{
			get{ return m_currentPic; }
		}

		public void Add(FileInfo image)
		{
			m_images.Add(image);
		}

		public PsImageBase Current()
		{
			PsImageBase result;
			FileInfo curImageFile;
			do
			{
				curImageFile = Current(m_direction);
				if(curImageFile == null)
					result = new PsExceptionImage("No image file was found, will try again soon.");
				else
				{
					result = CreatePsImageBase(curImageFile);
					
					if(!result.CanDisplay)
					{
						RemoveCurrent();
					}
				}
			}
			while(!result.CanDisplay);

			return result;
		}

		private PsImageBase CreatePsImageBase(FileInfo file)
		{
			PsImageBase ret = null;
			switch(file.Extension.ToLower())
			{
				case ".jpg":
				case ".bmp":
					ret = new PsImage(file.FullName, this);
					break;

				case ".avi":
					ret = new PsVideo(file.FullName, this);
                    break;

				case ".mov":
					ret = new PsQuickTimeVideo(file.FullName, this);
                    break;

                default:
					ret = new PsImage("Error: File extension - " + file.Extension + ", not supported.", null);
                    break;
            }

			return ret;
		}

		/// <summary>
		/// Returns the Image file for the current index
		/// if the current image is null we use the moveInCaseOfNull to avoid null and delta
		/// </summary>
		private FileInfo Current(int moveInCaseOfNull)
		{
			if(m_images.Count == 0)
				return null;

			int virtualMove = 0;  // The calc it's based on the image scan throw the euristic performs in circolar way

			// -1 after stepping back before the start: resume at the last slot once all are
			// placed, otherwise at 0.
			if(m_currentPic < 0)
			{
				if(m_browsePosition == m_images.Count)
					m_currentPic = m_browsePosition - 1;
				else
					m_currentPic = 0;
			}

			// The Remove() method make the resize of the collection by removing 
			// the images without deletion in order to respect the inner PsCollection logic
			while(m_images[m_currentPic] == null && virtualMove < m_images.Count)
			{
				// Stepping past the end wraps to 0; stepping below 0 jumps to index virtualMove
				// and turns forward. The step cap ends an all-null scan, which then returns null.
				m_currentPic += moveInCaseOfNull;

				if(m_currentPic >= m_images.Count)
					m_currentPic = 0;

				if(m_currentPic < 0)
				{
					m_currentPic = Math.Abs(virtualMove * moveInCaseOfNull);
					moveInCaseOfNull = 1;
				}

				virtualMove++;
			}

			return (FileInfo)m_images[m_currentPic];
		}

		public void RemoveCurrent()
		{
			// The slot is nulled rather than removed so placed indices and the frontier stay
			// valid.
			m_images[m_currentPic] = null;
			OneForward();
		}

		public void Remove(PsImageBase image)
		{
			RemoveCurrent();
		}

		public void OneBackward()
		{
			m_direction = -1;
			--m_currentPic;
		}

		public void OneForward()
		{
			m_direction = 1;
			++m_currentPic;

			if(m_browsePosition == 0)
			{
				m_currentPic = 0;
			}
			
			if(m_browsePosition == m_currentPic)
			{
				if(m_currentPic < m_images.Count)
				{
					// The upper bound of Next is exclusive: with frontier 3 and 10 files, an index
					// from 3 to 9 is swapped into slot 3. Once every slot is placed, reaching the
					// end wraps to 0 and replays the same order.
					int currentRandomPos = m_rand.Next(m_browsePosition, m_images.Count);
					FileInfo fi = (FileInfo)m_images[currentRandomPos];
					m_images[currentRandomPos] = m_images[m_browsePosition];
					m_images[m_browsePosition] = fi;
					++m_browsePosition;
				}
				else
					m_currentPic = 0;
			}
		}
	}
}
