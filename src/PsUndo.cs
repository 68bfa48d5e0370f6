/*
 * Keeps the ordered history of reversible image changes, loads it from the undo XML file when
 * constructed, and rewrites that file after each undo. A position index picks the shown item. Next
 * and Previous move it, skipping items flagged UndoOnSameFile, a flag Add sets on the nearest
 * earlier item for the same file, so only the newest change per file is visited. Moving builds a
 * side-by-side picture of backup and current file. UndoCurrentItem reverses the item on disk,
 * unflags the earlier item for that file, removes the item and saves.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using DigitalAlbumScreenSaver.Properties;

namespace DigitalAlbumScreenSaver
{
    class PsUndo
    {
        /// <summary>
        /// Items in the order they were added; the flags are not saved, so they are recomputed from
        /// this order as items are loaded.
        /// </summary>
        ArrayList m_undoArray;
        /// <summary>
        /// Index of the shown item in m_undoArray; CurrentUndoItem reads it unchecked, so the list
        /// must not be empty when it is used.
        /// </summary>
        int m_current;
        /// <summary>
        /// Composite built by BuildCurrentImage; each rebuild disposes the previous one, so an
        /// image returned earlier by CurrentImage must not be used after the next build.
        /// </summary>
        Image m_image;

        public PsUndo()
        {
            m_undoArray = new ArrayList();
            ReadData();
        }

        public void ResetPosition()
        {
            // Points at the newest item, or at -1 when the list is empty.
            m_current = m_undoArray.Count - 1;
        }

        public void UndoCurrentItem()
        {
            CurrentUndoItem.Execute();

            // Ensure that there does not remain another undo item that is not executed that undoes the move
            int iIdxPreviousModification;
            // Example: with items [a.jpg, b.jpg, a.jpg], the first is flagged; undoing the third
            // finds index 0 and unflags it, so the earlier change to a.jpg becomes visible again.
            iIdxPreviousModification = GetIndexForUndoItemFromFileName(m_current - 1, CurrentUndoItem.FileName);
            if (iIdxPreviousModification >= 0)
                ((PsUndoItem)m_undoArray[iIdxPreviousModification]).UndoOnSameFile = false;

            // Removal shifts later items down, so m_current now names the following item or lies
            // one past the end, and Previous starts from m_current - 1.
            m_undoArray.RemoveAt(m_current);
            if (!Empty)
            {
                // If no unflagged earlier item exists, the position moves on to the next unflagged
                // one, as the item shifted into it may be flagged.
                Previous();
                if (CurrentUndoItem.UndoOnSameFile)
                    Next();
            }
            // Saves after the removal so the file matches the list.
            WriteData();
        }

        public bool Empty
        {
            get
            {
                return m_undoArray.Count <= 0;
            }
        }

        public void Next()
        {
            int idx = m_current + 1;
            while (idx < m_undoArray.Count && ((PsUndoItem)m_undoArray[idx]).UndoOnSameFile)
            {
                idx++;    // Skip all undo operations that are undone on the same file
            }

            if (idx < m_undoArray.Count)
            {
                m_current = idx;
                BuildCurrentImage();
            }
        }

        public void Previous()
        {
            int idx = PreviousIndex();

            if (idx >= 0)
            {
                m_current = idx;
                BuildCurrentImage();
            }

        }

        /// <summary>
        /// The index of the nearest earlier item that is not flagged, or -1 when there is none.
        /// </summary>
        private int PreviousIndex()
        {
            int idx = m_current - 1;
            while (idx >= 0 && ((PsUndoItem)m_undoArray[idx]).UndoOnSameFile)
            {
                idx--;    // Skip all undo operations that are undone on the same file
            }
            return idx;
        }

        public bool IsFirstUndoItem
        {
            get
            {
                // True when no unflagged item exists before the current one.
                return (PreviousIndex() < 0);
            }
        }

        public bool IsLastUndoItem
        {
            get
            {
                // Compares raw positions only, without skipping flagged items.
                return m_current == m_undoArray.Count - 1;
            }
        }

        private void BuildCurrentImage()
        {
            // The backup is drawn on the left and the current file, or the error picture for a
            // delete, on the right; for example an 800x600 backup beside its rotated 600x800 file
            // gives a 1400x800 image.
            Bitmap orgImg = new Bitmap(CurrentUndoItem.BackupFileName);
            Bitmap modImg = null;
            if (CurrentUndoItem.Action == PsAction.Delete)
            {
                modImg = new Bitmap(Resource1.ErrorImage);
            }
            else
            {
                modImg = new Bitmap(CurrentUndoItem.FileName);
            }
            
            int wid = orgImg.Width + modImg.Width;
            int height = Math.Max(orgImg.Height, modImg.Height);
            if (m_image != null)
                m_image.Dispose();
            m_image = new Bitmap(wid, height);
            using (Graphics grp = Graphics.FromImage(m_image))
            {
                grp.DrawImage(orgImg, 0, 0, orgImg.Width, orgImg.Height);
                grp.DrawImage(modImg, orgImg.Width, 0, modImg.Width, modImg.Height);
            }
            // Disposing the source bitmaps releases the image files they were loaded from.
            orgImg.Dispose();
            modImg.Dispose();
        }

        public Image CurrentImage
        {
            get
            {
                // Rebuilt on every read, so it shows the files as they are on disk now.
                BuildCurrentImage();
                return m_image;
            }
        }

        public void Add(PsAction action, string imageFileName, string backupFilename)
        {
            Add(new PsUndoItem(action, imageFileName, backupFilename));
        }

        /// <summary>
        /// Scans backwards from startIdx and returns the nearest index whose file name matches
        /// exactly, or -1; a startIdx of -1 returns -1 at once.
        /// </summary>
        private int GetIndexForUndoItemFromFileName(int startIdx, string fileName)
        {
            int idx = startIdx;

            while (idx >= 0 && ((PsUndoItem)m_undoArray[idx]).FileName != fileName)
                idx--;

            return idx;
        }

        private void Add(PsUndoItem undoItem)
        {
            // Items whose backup, or file (but for a delete), is missing or read only are dropped
            // silently, both when added and when loaded from file.
            if (!undoItem.Valid) return;

            // Find an item that has previously modified this file - if it exists, mark so to skip this action.
            int idx;
            // Only the nearest earlier item is flagged; any older one for the same file was
            // already flagged when that nearer item was added.
            idx = GetIndexForUndoItemFromFileName(m_undoArray.Count - 1, undoItem.FileName);
            if (idx >= 0)
            {
                ((PsUndoItem)m_undoArray[idx]).UndoOnSameFile = true;
            }
            m_undoArray.Add(undoItem);
        }

        private void ReadElement(XmlTextReader undoReader)
        {
            if (undoReader.Name == "UndoItem")
            {
                PsUndoItem undoItem = new PsUndoItem(undoReader);
                Add(undoItem);
            }
        }

        private void ReadData()
        {
            // With no undo file, the history stays empty.
            if (!File.Exists(PhotoAlbumOptions.The.UndoFile))
                return;
            XmlTextReader undoReader = new XmlTextReader(PhotoAlbumOptions.The.UndoFile);
            // With no resolver, external resources named in the file are not fetched.
            undoReader.XmlResolver = null;
            try
            {
                while (undoReader.Read())
                {
                    switch (undoReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only elements named UndoItem become items, each passing through Add,
                            // so invalid ones are dropped and flags are rebuilt; the root element
                            // is ignored.
                            ReadElement(undoReader);
                            break;
                        case XmlNodeType.DocumentType:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                undoReader.Close();
            }
        }

        public void WriteData()
        {
            XmlTextWriter undoWriter;
            // A null encoding writes UTF-8, and the whole file is replaced with the current list.
            undoWriter = new XmlTextWriter(PhotoAlbumOptions.The.UndoFile, null);
            undoWriter.Formatting = Formatting.Indented;
            undoWriter.WriteStartDocument(false);
            undoWriter.WriteComment("This file represents the undo operations database");
            undoWriter.WriteStartElement("UndoActions");
            foreach (PsUndoItem undoItem in m_undoArray)
            {
                undoItem.Write(undoWriter);
            }
            undoWriter.WriteEndElement();
            undoWriter.Flush();
            undoWriter.Close();
        }

        /*-----------------------------------------------------------------------------
         * get and set methods
         *-----------------------------------------------------------------------------*/
        internal PsUndoItem CurrentUndoItem
        {
            get
            {
                // Throws when the list is empty or the index is out of range.
                return (PsUndoItem)m_undoArray[m_current];
            }
        }
    }
}
