/*
 * Describes one reversible change to an image file: the action, the file it changed and a backup
 * copy. An item is written to and read from XML as an UndoItem element with Action, Filename and
 * BackupFilename attributes, the action stored as its integer value. Execute reverses the change
 * on disk. Valid tells PsUndo whether the files on disk still allow that, before an item is kept.
 */
using System;
using System.Xml;
using System.IO;
using System.Drawing;
using DigitalAlbumScreenSaver.Properties;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// The numbers are stored in the undo file, so changing a value misreads existing entries;
    /// Execute reverses only RotateRight, RotateLeft and Delete, and any other action does nothing
    /// there.
    /// </summary>
    public enum PsAction
    {
        RotateRight             = 0,
        RotateLeft              = 1,
        Delete                  = 2,
        ExecuteUndo             = 3,
        ToggleEditMode          = 10,
        ToggleUndoMode          = 11,
        Next                    = 12,
        Previous                = 13,
        OpenOptions             = 14,
        DoNothing               = 98,
        Exit                    = 99
    }

    class PsUndoItem
    {
        PsAction m_action;
        string m_filename;
        string m_backupFilename;
        /// <summary>
        /// Set by PsUndo when a later item changed the same file; it is not written to XML, and it
        /// starts false.
        /// </summary>
        bool m_undoOnSameFile;

        public PsUndoItem(PsAction action, string filename, string backupFilename)
        {
            m_action = action;
            m_filename = filename;
            m_backupFilename = backupFilename;
            m_undoOnSameFile = false;
        }

        public void Execute()
        {
            switch (m_action)
            {
                case PsAction.RotateLeft:
                    // Reverses a left rotation by rotating the file a quarter turn right.
                    RotateImage.FlipRotateFile(m_filename, RotateFlipType.Rotate270FlipXY);
                    break;
                case PsAction.RotateRight:
                    // Reverses a right rotation by rotating the file a quarter turn left.
                    RotateImage.FlipRotateFile(m_filename, RotateFlipType.Rotate90FlipXY);
                    break;
                case PsAction.Delete:
                    // Puts the backup back at the original path; this copy does not overwrite, so
                    // it throws if a file already exists there.
                    File.Copy(m_backupFilename, m_filename);
                    break;
            }
        }

        /*--------------------------------------------------------------------------
         * Read and write methods
         *--------------------------------------------------------------------------*/
        public PsUndoItem(XmlTextReader undoReader)
        {
            // Attributes are matched by name in any order; unknown ones are ignored, and missing
            // ones leave a path null or the action at 0, RotateRight.
            if (undoReader.HasAttributes)
            {
                for (int i = 0; i < undoReader.AttributeCount; i++)
                {
                    undoReader.MoveToAttribute(i);
                    switch (undoReader.Name)
                    {
                        case "Action":
                            // Int32.Parse throws on a non-numeric value, and the cast accepts any
                            // integer even if no action has that value.
                            m_action = (PsAction)(Int32.Parse(undoReader.Value));
                            break;
                        case "Filename":
                            m_filename = undoReader.Value;
                            break;
                        case "BackupFilename":
                            m_backupFilename = undoReader.Value;
                            break;
                    }
                }
            }
        }

        public void Write(XmlTextWriter undoWriter)
        {
            undoWriter.WriteStartElement("UndoItem");
            // Attributes are written with no namespace, under the names the reading constructor
            // matches.
            undoWriter.WriteStartAttribute("Action", "");
            undoWriter.WriteString(((int)m_action).ToString());
            undoWriter.WriteEndAttribute();
            undoWriter.WriteStartAttribute("Filename", "");
            undoWriter.WriteString(m_filename);
            undoWriter.WriteEndAttribute();
            undoWriter.WriteStartAttribute("BackupFilename", "");
            undoWriter.WriteString(m_backupFilename);
            undoWriter.WriteEndAttribute();
            undoWriter.WriteEndElement();
        }

        /*----------------------------------------------------------
         * get and set methods
         *----------------------------------------------------------*/
        public string ToDebugString()
        {
            // Gives the action name, file and backup, for example "Delete a.jpg, b.jpg".
            return m_action.ToString() + " " + m_filename + ", " + m_backupFilename;
        }

        public PsAction Action
        {
            get
            {
                return m_action;
            }
            set
            {
                m_action = value;
            }
        }

        public string BackupFileName
        {
            get
            {
                return m_backupFilename;
            }
            set
            {
                m_backupFilename = value;
            }
        }

        public bool UndoOnSameFile
        {
            set
            {
                m_undoOnSameFile = value;
            }
            get
            {
                return m_undoOnSameFile;
            }
        }

        public string FileName
        {
            get
            {
                // No need to use OriginalImageFile as file will be there
                return m_filename;
            }
        }

        public bool Valid
        {
            get
            {
                // Example: a Delete whose file is gone and whose backup exists and is writable is
                // valid; a RotateLeft whose file is gone is not.
                FileInfo fiOrg = new FileInfo(m_filename);
                FileInfo fiBackup = new FileInfo(m_backupFilename);

                if (fiOrg != null && fiBackup != null)
                {
                    // A file that is read only, whatever other flags it has, is rejected. A
                    // deleted file is missing, with every flag set, until its undo restores it.
                    return  (
                             ((fiOrg.Attributes & FileAttributes.ReadOnly) == 0 || !fiOrg.Exists) && 
                             (fiBackup.Attributes & FileAttributes.ReadOnly) == 0 && 
                             (fiOrg.Exists || m_action == PsAction.Delete) && 
                             fiBackup.Exists
                            );
                }
                else
                {
                    return false;
                }
            }
        }

    }
}
