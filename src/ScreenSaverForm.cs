/*
 * Runs the full-screen screen saver window: it shows one media item at a time from the active tool
 * object and turns keys, mouse input and a timer into actions. Each action is wrapped the same
 * way. EnterExecuteZone first stops the timer and calls the tool's DisposeCurrentImage.
 * ExitExecuteZone then has the tool draw into the picture box and restarts the timer. The active
 * tool, m_tools, is either the edit strip or the undo strip; both are child forms inside the
 * picture box, and showing either one changes the timer interval. A background thread fills the
 * edit strip's image list, and leaving the screen saver joins that thread before closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// The ScreenSaver core form.
    /// Handles all inputs aside from the settings dialog, translates them into actual actions
    /// Displays the current content, be it an image, a movie or a screensaver.
    /// Has the edit strip for editing the current image.
    /// What is does not do is to read and file system content for the actions themselves.
    /// </summary>
    public class ScreenSaverForm : Form
    {

        private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label imageName;
        PsEditForm m_editForm;
        /// <summary>
        /// Active tool that every tick, browse and display call goes to. It starts as the edit
        /// strip. EnterUndoMode switches it to the undo strip, and EnterEditMode switches it back.
        /// </summary>
        PsTools m_tools;
        PsUndoForm m_undo;
        Thread m_scanningThread;
        System.Windows.Forms.Timer m_timer;
        /// <summary>
        /// Cursor position from the last accepted mouse event, used to tell real movement from move
        /// events that arrive with the cursor still in place.
        /// </summary>
        Point m_lastMousePosition;
        /// <summary>
        /// Minimum seconds between automatic advances. It comes from settings while no strip is
        /// shown, and from the screen saver timeout while one is shown.
        /// </summary>
        int m_timerInterval;
        /// <summary>
        /// The system uses the low four bits of an SC_ wParam, so WndProc masks them off with
        /// 0xFFF0 before comparing.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_MONITORPOWER = 0xF170;
        const int SC_SCREENSAVE = 0xF140;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set when a monitor power command arrives. The next timer tick does the actual close.
        /// </summary>
        bool m_needToClose = false;

        public ScreenSaverForm()
        {
            InitializeComponent();
            m_lastMousePosition = Cursor.Position;
            pictureBox1.KeyDown += new KeyEventHandler(pictureBox1_KeyDown);
            Closed += new EventHandler(ScreenSaverForm_Closed);
            Click += new System.EventHandler(ScreenSaverForm_Click);
            MouseMove += new System.Windows.Forms.MouseEventHandler(ScreenSaverForm_Click);
            Load += new System.EventHandler(ScreenSaverForm_Load);
            pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseEvent);
            pictureBox1.MouseClick += new MouseEventHandler(pictureBox1_MouseEvent);

            pictureBox1.Select();
            m_editForm = new PsEditForm(this);
            m_undo = new PsUndoForm(this);
            // A form can only be put in another control's Controls when TopLevel is false, so both
            // strips become child windows before they are added.
            m_editForm.TopLevel = false;
            m_undo.TopLevel = false;
            pictureBox1.Controls.Add(m_editForm);
            pictureBox1.Controls.Add(m_undo);

            // The welcome image stays up until the first tick, or until ResetFirstImage shows a
            // real item.
            pictureBox1.Image = new Bitmap(Resource1.Welcome);
            m_tools = m_editForm;
            m_timer = new System.Windows.Forms.Timer();
            m_timer.Tick += new EventHandler(m_timer_Tick);

            m_timerInterval = Properties.Settings.Default.TimeInterval;
        }


        private void ScreenSaverForm_Closed(object sender, EventArgs e)
        {
            PhotoAlbumOptions.The.Close();
        }

        /// <summary>
        /// Lets outside code push a message through this form's WndProc, so monitor power commands
        /// sent elsewhere still set m_needToClose.
        /// </summary>
        public void MessagePassing(ref Message m)
        {
            WndProc(ref m);
        }

       protected override void WndProc(ref Message m)
        {
            PhotoAlbumOptions.The.WriteToDebugFile(m.WParam.ToInt32() + " " + m.Msg);

            if (m.Msg == WM_SYSCOMMAND &&
                (m.WParam.ToInt32() & 0xFFF0) == SC_MONITORPOWER)
            {
                m_needToClose = true;
            }
            base.WndProc(ref m);
        }

        void m_timer_Tick(object sender, EventArgs e)
        {

            // A strip that is still open when the timer fires is closed. If the active tool is not
            // in edit mode, ExitUndoMode hides the undo strip and reopens the edit strip.
            // ExitEditMode then hides the edit strip, which leaves both hidden and m_tools
            // pointing at the edit strip.
            if (((Form)m_tools).Visible) 
            {
                if (!m_tools.EditMode) ExitUndoMode();
                ExitEditMode();
            }

            EnterExecuteZone();
            if (m_needToClose)
            {
                ExitScreenSaver();
            }
            // Exceptions from the tool's tick are swallowed so that ExitExecuteZone still runs and
            // restarts the timer.
            try
            {
                m_tools.DoTimerTick();
            }
            catch (Exception)
            {
            }

            ExitExecuteZone();
        }

        private void EnterExecuteZone()
        {
            // The timer is stopped so no tick can start another action while this one changes the
            // current image.
            m_timer.Stop();
            Cursor = Cursors.WaitCursor;
            m_tools.DisposeCurrentImage();
        }


        private void ExitExecuteZone()
        {
            // The picture and label are only refreshed, and the timer only restarted, while the
            // form is visible.
            if (Visible)
            {
                // The label is cleared first, so it stays hidden when display names are off or the
                // tool gives an empty label.
                imageName.Text = "";
                DisplayCurrentMediaFile();
                if (imageName.Text.Length > 0) imageName.Show(); else imageName.Hide();
                Cursor = Cursors.Default;
                StartTimer();
                GC.Collect();
            }
        }

        private void StartTimer()
        {
            // Both values are seconds, and the larger one wins. For example, an image duration of
            // 30 with an interval of 10 gives 30000 ms, while a duration of 5 with an interval of
            // 10 gives 10000 ms.
            m_timer.Interval = System.Math.Max(m_tools.CurrentImageDuration(), m_timerInterval) * 1000;
            m_timer.Start();
        }

        private void DisplayCurrentMediaFile()
        {
            try
            {
                m_tools.SetCurrentImage(pictureBox1);
                if (Properties.Settings.Default.DisplayImageName)
                {
                    imageName.Text = m_tools.CurrentLabel;
                }
            }
            catch (Exception e)
            {
                // On failure the exception text becomes the label and the error bitmap replaces
                // the picture, so the screen saver keeps cycling.
                imageName.Text = e.Message;
                pictureBox1.Image = new Bitmap(Resource1.ErrorImage);
                PhotoAlbumOptions.The.WriteToDebugFile(e.Message);
            }
        }

        public void Execute(PsAction action)
        {
            EnterExecuteZone();
            // Any action not listed here, PsAction.Exit included, closes the screen saver. After a
            // close, ExitExecuteZone finds the form hidden and does nothing.
            switch (action)
            {
                case PsAction.Next:
                    BrowseImagesRight();
                    break;
                case PsAction.Previous:
                    BrowseImagesLeft();
                    break;
                case PsAction.ToggleEditMode:
                    ToggleEditMode();
                    break;
                case PsAction.ToggleUndoMode:
                    ToggleUndoMode();
                    break;
                case PsAction.OpenOptions:
                    OptionsDialog();
                    break;
                case PsAction.RotateRight:
                case PsAction.RotateLeft:
                case PsAction.Delete:
                case PsAction.ExecuteUndo:
                    ExceuteEditAction(action);
                    break;
                default:
                    ExitScreenSaver();
                    break;
            }
            ExitExecuteZone();
        }

        private void ExceuteEditAction(PsAction editAction)
        {
            try
            {
                // The tool builds the edit action. A null result means there is nothing to do for
                // this item, and a failure is reported in a modal box over the picture.
                PsActionBase psAction = m_tools.CreateEditAction(editAction);
                if (psAction != null)
                {
                    psAction.Execute(this);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(pictureBox1, "Failed to edit: " + e.Message, "Edit Operation Failure",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ExecuteKeyPress(System.Windows.Forms.Keys key)
        {
            // KeyData carries the modifiers, so Control|OemPeriod only matches with Ctrl held.
            // Pressing Ctrl or Alt alone produces Control|ControlKey or Alt|Menu; those cases,
            // like Ctrl+Z and Alt+O, do nothing instead of falling through to Exit. Any unlisted
            // key ends the screen saver.
            switch (key)
            {
                case Keys.Right:
                case Keys.Down:
                    Execute(PsAction.Next);
                    break;
                case Keys.Left:
                case Keys.Up:
                    Execute(PsAction.Previous);
                    break;
                case Keys.Return:
                    Execute(PsAction.ToggleEditMode);
                    break;
                case Keys.Delete:
                    Execute(PsAction.Delete);
                    break;
                case Keys.Control | Keys.OemPeriod:
                    Execute(PsAction.RotateRight);
                    break;
                case Keys.Control | Keys.Oemcomma:
                    Execute(PsAction.RotateLeft);
                    break;
                case Keys.Control | Keys.Z:
                    break;
                case Keys.Control | Keys.ControlKey:
                    break;
                case Keys.O | Keys.Alt:
                    break;
                case Keys.Alt | Keys.Menu:
                    break;
                default:
                    Execute(PsAction.Exit);
                    break;
            }
        }


        private void pictureBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ExecuteKeyPress(e.KeyData);
        }

        private void ToggleUndoMode()
        {
            if (m_undo.Visible)
            {
                ExitUndoMode();
            }
            else
            {
                EnterUndoMode();
            }
        }

        private void EnterUndoMode()
        {
            // The undo strip opens only from a visible edit strip and only when the undo stack has
            // entries. It replaces the edit strip in the same position.
            if (!m_editForm.Visible || m_undo.Empty) return;
            ExitEditMode();
            m_tools = m_undo;
            ShowToolStrip();
        }

        internal void ExitUndoMode()
        {
            // Leaving the undo strip always returns to the edit strip rather than to the plain
            // slideshow.
            if (m_undo.Visible)
            {
                HideToolstrip();
                EnterEditMode();
            }
        }

        private void OptionsDialog()
        {
            // The dialog is modal. If the album folder changes, ResetFirstImage restarts scanning
            // and moves to the first image found.
            OptionsForm options = new OptionsForm();
            options.AlbumFolderChanged += new AlbumFolderChangedHandler(options_AlbumFolderChanged);
            options.ShowDialog(pictureBox1);
        }

        void options_AlbumFolderChanged()
        {
            ResetFirstImage();
        }

        private void BrowseImagesRight()
        {
            m_tools.DoNext();
        }

        private void BrowseImagesLeft()
        {
            m_tools.DoLeft();
        }

        private void ToggleEditMode()
        {
            // Does nothing when the active tool reports EditMode as false.
            if (!m_tools.EditMode) return;
            if (!((Form)m_tools).Visible)
            {
                EnterEditMode();
            }
            else
            {
                ExitEditMode();
            }
        }

        private void HideToolstrip()
        {
            System.Windows.Forms.Form form = (System.Windows.Forms.Form)m_tools;
            form.Hide();
            Cursor.Hide();
            // The setting is restored here; the timer picks up the new interval at its next
            // StartTimer call.
            m_timerInterval = Properties.Settings.Default.TimeInterval;
        }

        private void ShowToolStrip()
        {
            System.Windows.Forms.Form form = (System.Windows.Forms.Form)m_tools;
            Point p = pictureBox1.Location;
            // The strip sits a fifteenth of the picture height above the bottom edge, centred
            // horizontally. For example, a 600-pixel-high box with a 40-pixel strip gives offset
            // 40 and Y = 600 - 40 - 40 = 520.
            int offSet = pictureBox1.Size.Height / 15;
            p.Y += pictureBox1.Size.Height - form.Size.Height - offSet;
            p.X += (pictureBox1.Size.Width - form.Size.Width) / 2;
            form.Location = p;
            Cursor.Show();
            form.Show();
            m_timerInterval = PhotoAlbumOptions.The.ScreenSaverTimeout;
        }

        private void EnterEditMode()
        {
            if (!m_editForm.Visible)
            {
                m_tools = m_editForm;
                ShowToolStrip();
            }
        }

        private void ScreenSaverForm_Click(object sender, EventArgs e)
        {
        }

        private void ExitEditMode()
        {
            if (m_editForm.Visible)
            {
                HideToolstrip();
            }
        }

        private void ExitScreenSaver()
        {
            // The scanning thread is joined before Close, so the form does not close while the
            // loader is still running.
            ExitEditMode();
            CloseScanningThread();
            Close();
        }


        /// <summary>
        /// The label is added before the picture box, which keeps it in front of the filling,
        /// zoomed picture. The form is borderless, maximized and kept out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(284, 264);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // imageName
            // 
            this.imageName.AutoSize = true;
            this.imageName.BackColor = System.Drawing.Color.Transparent;
            this.imageName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.imageName.ForeColor = System.Drawing.Color.White;
            this.imageName.Location = new System.Drawing.Point(0, 251);
            this.imageName.Name = "imageName";
            this.imageName.Size = new System.Drawing.Size(67, 13);
            this.imageName.TabIndex = 2;
            this.imageName.Text = "Image Name";
            this.imageName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ScreenSaverForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.imageName);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Name = "ScreenSaverForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DigitalAlbumScreenSaver";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        public bool UndoEmpty
        {
            get { return m_undo.Empty; }
        }

        private void pictureBox1_MouseEvent(object sender, MouseEventArgs mouseEventArgs)
        {
            // A right click toggles the edit strip. Any other click, or real movement, ends the
            // screen saver unless a strip is shown. Mono gives a plain move a Clicks count of 1,
            // so a click is also told by its button.
            if (mouseEventArgs.Clicks > 0 && mouseEventArgs.Button == MouseButtons.Right )
            {
                Execute(PsAction.ToggleEditMode);
            }
            else if (m_lastMousePosition != Cursor.Position || (mouseEventArgs.Clicks > 0 && mouseEventArgs.Button != MouseButtons.None))
            {
                if (((Form)m_tools).Visible)
                {
                    // While a strip is shown, movement only moves the reference point, so the next
                    // comparison starts from here.
                    m_lastMousePosition = Cursor.Position;
                }
                else
                {
                    ExitScreenSaver();
                }
            }
        }

        private void ScreenSaverForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void ScreenSaverForm_Load(object sender, EventArgs e)
        {
            PhotoAlbumOptions.The.WriteToDebugFile("Monitor Power = " + SC_MONITORPOWER + " SC=" + SC_SCREENSAVE);
            Cursor.Hide();
            // Records this screen's size in the shared options object.
            PhotoAlbumOptions.The.AddBounds(Screen.FromControl(this).Bounds.Size);
            // With the welcome screen on, scanning starts and the welcome image stays until the
            // first tick. Otherwise the first image is waited for and shown at once.
            if (Properties.Settings.Default.WelcomeScreen)
            {
                StartScanningThread();
                StartTimer();
            }
            else
            {
                ResetFirstImage();
                ExitExecuteZone();
            }
        }

        private void CloseScanningThread()
        {
            if (m_scanningThread != null)
            {
                // Asks the edit strip to stop indexing, then Join blocks until LoadImages returns.
                m_editForm.CloseIndexing();
                if (m_scanningThread.IsAlive) m_scanningThread.Join();
            }
        }

        private void StartScanningThread()
        {
            // Any earlier scan is stopped and joined first, so only one loader thread fills the
            // edit strip at a time.
            CloseScanningThread();
            m_scanningThread = new Thread(new ThreadStart(m_editForm.LoadImages));
            m_scanningThread.Start();
        }

        public void ResetFirstImage()
        {
            StartScanningThread();
            // Polls once a second for at most three seconds. If the first image appears after 1.2
            // s, the loop sleeps twice. DoNext is called even if no image turned up.
            for (int i = 0; i < 3 && m_editForm.CurrentNumberOfImages() == 0; ++i)
            {
                Thread.Sleep(1000);
            }
            m_tools.DoNext();
        }

        /// <summary>
        /// Gives code that receives this form access to the picture box, the undo stack and the
        /// edit strip's current image.
        /// </summary>
        internal PictureBox PictureBox
        {
            get { return pictureBox1; }
        }

        internal PsUndo UndoStack
        {
            get { return m_undo.UndoStack; }
        }

        internal PsImageBase CurrentImage
        {
            get { return m_editForm.CurrentImage; }
        }
    }

}
