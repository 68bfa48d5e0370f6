/*
 * Shows the edit toolbar over the slideshow and acts as the slideshow's tool. Its buttons send
 * actions to the ScreenSaverForm's Execute, and that form calls back through the PsTools members
 * to step, draw and time items. The items come from a PsPicture scan that LoadImages builds and
 * CloseIndexing ends. DoNext, DoLeft and SetCurrentImage dereference that scan, so LoadImages must
 * have created it first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// The edit strip, and the slideshow behind it: owns the scan of the album folder and the item
    /// shown.
    /// </summary>
    public class PsEditForm : Form, PsTools
    {
        private ToolStrip m_editToolStrip;

        /// <summary>
        /// The main screen that owns this strip; every button action and every forwarded message
        /// goes to it.
        /// </summary>
        ScreenSaverForm m_imageForm;
        PsPicture m_picture;
        /// <summary>
        /// The item last drawn by SetCurrentImage; it is null until the first draw.
        /// </summary>
        PsImageBase m_currentImage;

        public PsEditForm(ScreenSaverForm imageForm)
        {
            m_imageForm = imageForm;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_editToolStrip = new ToolStrip();
            this.m_editToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_editToolStrip
            // 
            this.m_editToolStrip.Dock = DockStyle.Fill;
            this.m_editToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_editToolStrip.Name = "m_editToolStrip";
            AddButton("Previous", "Previous Image (Left Arrow)", PsAction.Previous);
            AddButton("Next", "Next Image (Right Arrow)", PsAction.Next);
            this.m_editToolStrip.Items.Add(new ToolStripSeparator());
            AddButton("Rotate Left", "Rotate Left (Ctrl+,)", PsAction.RotateLeft);
            AddButton("Rotate Right", "Rotate Right (Ctrl+.)", PsAction.RotateRight);
            AddButton("Delete", "Delete Image (Delete)", PsAction.Delete);
            this.m_editToolStrip.Items.Add(new ToolStripSeparator());
            AddButton("Undo Mode", "Browse and Undo the Edits", PsAction.ToggleUndoMode);
            AddButton("Options", "Photo Album Options", PsAction.OpenOptions);
            // 
            // PsEditForm
            // 
            this.ClientSize = new Size(600, 28);
            this.Controls.Add(this.m_editToolStrip);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PsEditForm";
            this.Text = "PsEditForm";
            this.m_editToolStrip.ResumeLayout(false);
            this.m_editToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddButton(string text, string toolTipText, PsAction action)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.ToolTipText = toolTipText;
            // The anonymous method captures this call's action, so each button sends its own
            // action.
            button.Click += delegate { m_imageForm.Execute(action); };
            this.m_editToolStrip.Items.Add(button);
        }

        /// <summary>
        /// While visible, every message is first handed to the main screen, as PsUndoForm does.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            PhotoAlbumOptions.The.WriteToDebugFile("EditForm - " + m.Msg.ToString());
            // Messages are forwarded only while the strip is shown, so a hidden strip feeds no
            // input to the main screen.
            if (this.Visible)
            {
                m_imageForm.MessagePassing(ref m);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The scanning thread's body: a new scan of the album folder setting.
        /// </summary>
        public void LoadImages()
        {
            // The new scan is stored in m_picture before it is built. This lets CloseIndexing
            // abort it, and CurrentNumberOfImages count it, while the build is still running.
            PsPicture picture = new PsPicture(PhotoAlbumOptions.The.PhotoAlbumDirectory);
            m_picture = picture;
            picture.BuildDirectoryMapRecursively();
        }

        /// <summary>
        /// Stops the scan; until the next LoadImages there is no collection.
        /// </summary>
        public void CloseIndexing()
        {
            if (m_picture != null)
                m_picture.Abort();
            // Clearing the field makes CurrentNumberOfImages return 0, and the next LoadImages
            // starts a fresh scan.
            m_picture = null;
        }

        public int CurrentNumberOfImages()
        {
            return m_picture == null ? 0 : m_picture.CurrentNumberOfImages();
        }

        internal PsImageBase CurrentImage
        {
            get { return m_currentImage; }
        }

        #region PS Tool Interface
        public bool EditMode
        {
            // Always true: this tool offers the edit actions.
            get { return true; }
        }

        public string CurrentLabel
        {
            // Requires a drawn item, because m_currentImage is null before the first
            // SetCurrentImage.
            get { return m_currentImage.ImageFile; }
        }

        public void DoNext()
        {
            m_picture.NextImage();
        }

        public void DoLeft()
        {
            m_picture.PreviousImage();
        }

        public PsActionBase CreateEditAction(PsAction editAction)
        {
            switch (editAction)
            {
                case PsAction.RotateLeft:
                case PsAction.RotateRight:
                    return new PsRotate(editAction);
                case PsAction.Delete:
                    return new PsDelete();
                default:
                    // Next, Previous and every other unlisted action map to PsDoNothing here.
                    return new PsDoNothing();
            }
        }

        public void DoTimerTick()
        {
            // A timer tick steps forward exactly as the Next button does.
            DoNext();
        }

        public void DisposeCurrentImage()
        {
            if (m_currentImage != null)
                m_currentImage.Dispose(m_imageForm.PictureBox);
        }

        public void SetCurrentImage(PictureBox ctl)
        {
            // Takes whatever item the scan made current after DoNext or DoLeft and draws it into
            // the given picture box.
            m_currentImage = m_picture.CurrentImage();
            m_currentImage.DrawInto(new PsDrawData(ctl));
        }

        public int CurrentImageDuration()
        {
            // Returns 0 while nothing has been drawn.
            return m_currentImage == null ? 0 : m_currentImage.Duration;
        }
        #endregion
    }
}
