/*
 * Keeps the screen saver's shared options in one process-wide instance, reached through The and
 * built once by a private constructor. Construction fills empty folder settings with the user's
 * Pictures folder, reads the Windows screen saver timeout and opens a timestamped debug log. Undo
 * paths are derived from the undo folder setting. AddBounds must run before CheckResolution. Also
 * holds a display/value pair for video modes and an exception that keeps its text in Data.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DigitalAlbumScreenSaver
{
    public sealed class PhotoAlbumOptions
    {

        private void Initialize()
        {
            if (Properties.Settings.Default.PhotoAlbumDirectory.Length == 0)
                Properties.Settings.Default.PhotoAlbumDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (Properties.Settings.Default.UndoFolder.Length == 0)
                Properties.Settings.Default.UndoFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        public string PhotoAlbumDirectory
        {
            get
            {
                return Properties.Settings.Default.PhotoAlbumDirectory;
            }
            set
            {
                Properties.Settings.Default.PhotoAlbumDirectory = value;
            }
        }
        public string UndoFolder
        {
            get
            {
                return Properties.Settings.Default.UndoFolder;
            }
            set
            {
                Properties.Settings.Default.UndoFolder = value;
            }
        }
        internal void AddBounds(Size screenSaverSize)
        {
            // Stores the screen diagonal in pixels, e.g. 1920x1080 gives about 2202.9.
            m_screenSaverSize = Math.Sqrt(screenSaverSize.Height * screenSaverSize.Height 
                + screenSaverSize.Width * screenSaverSize.Width);
        }
        internal bool CheckResolution(Size pic)
        {
            // Keeps a picture when its diagonal divided by ExcludeResolutionRatio exceeds one
            // percent of the screen diagonal. With a 1920x1080 screen and a ratio of 50, a 640x480
            // picture gives 800/50 = 16, which is not above 22.03, so it is rejected. Before
            // AddBounds the screen size is 0, so with a positive ratio any non-empty picture
            // passes.
            double d = Math.Sqrt(pic.Height* pic.Height + pic.Width * pic.Width);
            return ((d / Properties.Settings.Default.ExcludeResolutionRatio) > (m_screenSaverSize / 100.0));
        }

        private const string m_undoFolderName = "PhotoAlbumUndoFolder";
        private const string m_undoFileName = "PhotoAlbumUndoFile.pau";
        private int m_screenSaverTimeout;
        private double m_screenSaverSize;

        private PhotoAlbumOptions()
        {
            Initialize();

            RegistryKey desktopKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop");
            // Falls back to 300 seconds when the registry value is absent.
            m_screenSaverTimeout = Convert.ToInt32(desktopKey.GetValue("ScreenSaveTimeOut", 300));
            desktopKey.Close();

            try
            {
                m_debugFile = new StreamWriter(@"c:\temp\DigitalAlbumScreenSaver.txt");
                m_stream = TextWriter.Synchronized(m_debugFile);
            }
            catch
            {
                // Leaves logging off when the log cannot be opened; WriteToDebugFile checks for
                // this null.
                m_debugFile = null;
            }
        }
        static readonly PhotoAlbumOptions m_the = new PhotoAlbumOptions();

        public void Close()
        {
            if (m_debugFile != null)
                m_debugFile.Close();
        }
        public string BackupFilesUndoFolder
        {
            get
            {
                // Creates the folder on every read where it is missing, so a getter call can touch
                // the disk.
                string str = Properties.Settings.Default.UndoFolder + Path.DirectorySeparatorChar + m_undoFolderName;
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }
                return str;
            }
        }

        public string UndoFile
        {
            get
            {
                // Prefixes the computer name so each machine keeps its own undo file in a shared
                // folder.
                return BackupFilesUndoFolder + Path.DirectorySeparatorChar + SystemInformation.ComputerName + m_undoFileName;
            }
        }

        public bool IsUndoFolder(DirectoryInfo dir)
        {
            // Matches by substring, so any directory whose name merely contains the folder name
            // also counts.
            return dir.Name.Contains(m_undoFolderName);
        }
        public int ScreenSaverTimeout
        {
            get
            {
                return m_screenSaverTimeout;
            }
        }
         
        public static PhotoAlbumOptions The
        {
            get
            {
                return m_the;
            }
        }

        private StreamWriter m_debugFile;
        private TextWriter m_stream;

        public void WriteToDebugFile(string line)
        {
            // After Close a StreamWriter's BaseStream is null, so later writes are silently
            // skipped.
            if (m_debugFile != null && m_debugFile.BaseStream != null)
            {
                m_stream.WriteLine(DateTime.Now.ToString() + " " + line);
            }
        }
    }

    public class VideoModeItem
    {
        private VideoMode m_value;
        private string m_display;

        public VideoModeItem(string display, VideoMode vm)
        {
            m_display = display;
            m_value = vm;
        }
        public string Display
        {
            get
            {
                return m_display;
            }
        }
        public VideoMode Value
        {
            get
            {
                return m_value;
            }
        }
    }
    public class PsException : System.Exception
    {
        private PsException(string msg)
        {
            // The text goes into Data under the key "PsException", not into Message.
            this.Data.Add("PsException", msg);
        }
    }
}
