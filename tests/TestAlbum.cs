using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DigitalAlbumScreenSaver;
using DigitalAlbumScreenSaver.Properties;
using Microsoft.Win32;
using Xunit;

// The forms share one settings object and one display, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DigitalAlbumScreenSaver.Tests
{
    /// <summary>
    /// A temporary album folder (also the undo folder) that the settings point at.
    /// </summary>
    internal sealed class TestAlbum : IDisposable
    {
        public readonly string Folder;

        static TestAlbum()
        {
            // PhotoAlbumOptions reads HKCU\Control Panel\Desktop, which a fresh Mono registry lacks.
            Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop").Close();
        }

        public TestAlbum()
        {
            Folder = NewFolder();
            Settings settings = Settings.Default;
            settings.PhotoAlbumDirectory = Folder;
            settings.UndoFolder = Folder;
            settings.WelcomeScreen = false;
            settings.DisplayImageName = true;
            settings.CropToFit = false;
            settings.IncludeRotationUndo = true;
            settings.ExcludeVideos = false;
            settings.TimeInterval = 60;
            settings.ExcludeResolutionRatio = 1;
            settings.VideoMode = (int)VideoMode.KeepAspectRatio;
            settings.VideoVolume = -2500;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "album-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a picture with a white mark in its top left corner, so a turn shows in its pixels.
        /// </summary>
        public string Picture(string name, int width = 80, int height = 60)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Red);
                    graphics.FillRectangle(Brushes.White, 0, 0, width / 4, height / 4);
                }
                bitmap.Save(path, path.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>
        /// Writes the header of an .avi file: RIFF "AVI ", LIST "hdrl", and its "avih" chunk.
        /// </summary>
        public string Video(string name, int width, int height, int microSecondsPerFrame, int frames)
        {
            string path = Path.Combine(Folder, name);
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(4 + 12 + 8 + 56);
                writer.Write(Encoding.ASCII.GetBytes("AVI LIST"));
                writer.Write(4 + 8 + 56);
                writer.Write(Encoding.ASCII.GetBytes("hdrlavih"));
                writer.Write(56);
                foreach (int value in new int[] { microSecondsPerFrame, 0, 0, 0, frames, 0, 1, 0, width, height, 0, 0, 0, 0 })
                    writer.Write(value);
            }
            return path;
        }

        public static ScreenSaverForm ShowScreenSaver()
        {
            ScreenSaverForm form = new ScreenSaverForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time runs out.
        /// </summary>
        public static bool Pump(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Answers the next dialog with this title, once it is open, through the message loop of the
        /// action that opens it.
        /// </summary>
        public static void Answer(string title, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == title && open.Visible)
                    {
                        timer.Dispose();
                        answer(open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
