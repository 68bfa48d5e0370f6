/*
 * Starts the program according to its command-line argument. A configuration switch opens the
 * options dialog, a preview switch exits at once, and any other argument shows the full-screen
 * form. Each window is guarded by its own named mutex, so a second copy started while one is open
 * shows nothing. The two mutex names differ, so configuration and display do not block each other.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace DigitalAlbumScreenSaver
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false); 

            string[] argArray;
            argArray = Environment.GetCommandLineArgs();
            // With no argument, nothing is shown and the program ends.
            if (argArray.Length >= 2)
            {
                // The configuration switch is looked for anywhere in the whole command line, while
                // the preview switch must be exactly the first argument.
                if (Environment.CommandLine.Contains("/c"))
                {
                    Configure();
                }
                else if (argArray[1] == "/p")
                {
                    return;
                }
                else
                {
                    bool single;
                    Mutex m;

                    m =  new Mutex(false, "Photo Album Screen Saver X3s3234dcfio8e6v", out single);
                    // single is false when the mutex already existed, and then no form is opened.
                    if (single)
                    {
                        Form form;

                        PhotoAlbumOptions.The.WriteToDebugFile("Starting");

                        form = new ScreenSaverForm();

                        Application.Run(form);
                    }
                    // Keeps the mutex referenced until Application.Run returns, so it is not
                    // collected and released while the form is open.
                    GC.KeepAlive(m);
                }
            }
        }

        private static void Configure()
        {
            Form form;
            bool single;
            Mutex m;

            
            m = new Mutex(false, "Photo Album Screen Saver configuration X3s3234dcfio8e6v", out single);
            if (single)
            {
                form = new OptionsForm();
                form.ShowDialog();
            }
            // Holds the mutex until the modal dialog has closed.
            GC.KeepAlive(m);
        }
    }
}
