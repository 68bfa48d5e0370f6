/*
 * Shows a borderless toolbar for browsing an undo history kept in a PsUndo object, stepping
 * through it and running the selected undo. Button clicks do not move the history themselves; they
 * send PsAction values to the owning ScreenSaverForm's Execute. DoNext, DoLeft, RegisterUndoAction
 * and CreateEditAction are the public entry points that work on the history. Button states are
 * refreshed whenever the image form paints, and each time this form becomes visible the history
 * position is reset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DigitalAlbumScreenSaver
{
    public class PsUndoForm : Form, PsTools
    {
        private ToolStrip m_undoToolStrip;
        private ToolStripButton m_prev;
        private ToolStripButton m_next;
        private ToolStripButton m_exceuteCurrentUndo;
        private ToolStripButton m_exitUndoMode;
        private ToolStripSeparator toolStripSeparator2;
        private System.ComponentModel.IContainer components = null;

        ScreenSaverForm m_imageForm;
        PsUndo m_undo;
        public PsUndoForm(ScreenSaverForm imageForm)
        {
            this.VisibleChanged += new EventHandler(PsUndoForm_VisibleChanged);
            m_imageForm = imageForm;
            // The handler is attached to the image form, not to this form, so button states follow
            // that form's repaints.
            m_imageForm.Paint +=new PaintEventHandler(m_imageForm_Paint);
            m_undo = new PsUndo();
            InitializeComponent();                       
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PsUndoForm));
            this.m_undoToolStrip = new ToolStrip();
            this.m_prev = new ToolStripButton();
            this.m_next = new ToolStripButton();
            this.m_exceuteCurrentUndo = new ToolStripButton();
            this.m_exitUndoMode = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.m_undoToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_undoToolStrip
            // 
            this.m_undoToolStrip.Dock = DockStyle.Fill;
            this.m_undoToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_undoToolStrip.ImageScalingSize = new Size(48, 48);
            this.m_undoToolStrip.Items.AddRange(new ToolStripItem[] {
            this.m_prev,
            this.m_exceuteCurrentUndo,
            this.m_next,
            this.toolStripSeparator2,
            this.m_exitUndoMode});
            this.m_undoToolStrip.Location = new Point(0, 0);
            this.m_undoToolStrip.Name = "m_undoToolStrip";
            this.m_undoToolStrip.Size = new Size(326, 56);
            this.m_undoToolStrip.TabIndex = 0;
            this.m_undoToolStrip.Text = "toolStrip1";
            this.m_undoToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.m_undoToolStrip_ItemClicked);
            // 
            // m_prev
            // 
            this.m_prev.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_prev.Image = ((Image)(resources.GetObject("m_prev.Image")));
            this.m_prev.ImageTransparentColor = Color.Magenta;
            this.m_prev.Name = "m_prev";
            this.m_prev.Size = new Size(52, 53);
            this.m_prev.Text = "Previous Undo Item";
            this.m_prev.ToolTipText = "Previous Undo Item (Left Arrow)";
            this.m_prev.Click += new EventHandler(this.m_prev_Click);
            // 
            // m_next
            // 
            this.m_next.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_next.Image = ((Image)(resources.GetObject("m_next.Image")));
            this.m_next.ImageTransparentColor = Color.Magenta;
            this.m_next.Name = "m_next";
            this.m_next.Size = new Size(52, 53);
            this.m_next.Text = "Next Undo Item";
            this.m_next.ToolTipText = "Next Undo Item (Ritgh Arrow)";
            this.m_next.Click += new EventHandler(this.m_next_Click);
            // 
            // m_exceuteCurrentUndo
            // 
            this.m_exceuteCurrentUndo.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_exceuteCurrentUndo.Image = ((Image)(resources.GetObject("m_exceuteCurrentUndo.Image")));
            this.m_exceuteCurrentUndo.ImageTransparentColor = Color.Magenta;
            this.m_exceuteCurrentUndo.Name = "m_exceuteCurrentUndo";
            this.m_exceuteCurrentUndo.Size = new Size(108, 53);
            this.m_exceuteCurrentUndo.Text = "Exceute This Undo";
            this.m_exceuteCurrentUndo.Click += new EventHandler(this.m_exceuteCurrentUndo_Click);
            // 
            // m_exitUndoMode
            // 
            this.m_exitUndoMode.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_exitUndoMode.Image = ((Image)(resources.GetObject("m_exitUndoMode.Image")));
            this.m_exitUndoMode.ImageTransparentColor = Color.Magenta;
            this.m_exitUndoMode.Name = "m_exitUndoMode";
            this.m_exitUndoMode.Size = new Size(95, 19);
            this.m_exitUndoMode.Text = "Exit Undo Mode";
            this.m_exitUndoMode.Click += new EventHandler(this.m_exitUndoMode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 56);
            // 
            // PsUndoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(326, 56);
            this.Controls.Add(this.m_undoToolStrip);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PsUndoForm";
            this.Text = "PsUndoForm";
            this.Load += new EventHandler(this.PsUndoForm_Load);
            this.m_undoToolStrip.ResumeLayout(false);
            this.m_undoToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void m_imageForm_Paint(object sender, PaintEventArgs e)
        {
            // The buttons are re-enabled or disabled on every repaint, so each one reflects the
            // history position at the last paint.
            m_next.Enabled = !m_undo.IsLastUndoItem;
            m_prev.Enabled = !m_undo.IsFirstUndoItem;
        }

        void PsUndoForm_VisibleChanged(object sender, EventArgs e)
        {            
            // The reset runs only on becoming visible, so each entry into undo mode starts from
            // PsUndo's reset position; hiding changes nothing.
            if (this.Visible)
                m_undo.ResetPosition();
        }
        protected override void WndProc(ref Message m)
        {
            PhotoAlbumOptions.The.WriteToDebugFile("EditForm - " + m.Msg.ToString());
            // Messages are passed to the image form only while this toolbar is shown, and base
            // processing still runs afterwards either way.
            if (this.Visible)
            {
                m_imageForm.MessagePassing(ref m);
            }            
            base.WndProc(ref m);
            
        }

      
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Member Functions

        private void PsUndoForm_Load(object sender, EventArgs e)
        {
        }
        #region PS Tool Interface
        #region Empty
        public bool Empty
        {
            get { return m_undo.Empty; }
        }
        #endregion
        #region Previous Values
        private void m_undoToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

        private void m_prev_Click(object sender, EventArgs e)
        {
            m_imageForm.Execute(PsAction.Previous);
        }

        #endregion
        #region Next Value
        private void m_next_Click(object sender, EventArgs e)
        {
            m_imageForm.Execute(PsAction.Next);
        }

        #endregion

        #region Add

        public void RegisterUndoAction(PsAction action,
                                string imgFile, string bckpFile)
        {
            // The history is written out right after each addition, so a registration is saved
            // even if no further undo happens.
            m_undo.Add(action, imgFile, bckpFile);
            m_undo.WriteData();
        }
        #endregion
        #region DoNext
        public void DoNext()
        {
            m_undo.Next();
        }

        #endregion
        #region DoLeft
        public void DoLeft()
        {
            m_undo.Previous();
        }
        #endregion
        #region CreateEditAction
        public PsActionBase CreateEditAction(PsAction editAction)
        {
            // Starting from PsDoNothing means any action other than ExecuteUndo returns a no-op
            // object rather than null.
            PsActionBase retVal = new PsDoNothing();
            switch (editAction)
            {                
                case PsAction.ExecuteUndo:
                    retVal = new PsUndoAction();
                    break;
                default:
                    break;
            }
            return retVal;
        }
        #endregion
        #region UndoStack
        internal PsUndo UndoStack
        {
            get { return m_undo; }
        }
        #endregion
        #region EditMode
        public bool EditMode
        {
            // The undo toolbar never reports itself as being in edit mode.
            get { return false; }
        }
        #endregion
        #region Current Label
        public string CurrentLabel
        {
            get
            {
                // Produces text of the form File:"name" - Undo operation: Action, built from the
                // current undo item.
                return "File:\"" + m_undo.CurrentUndoItem.FileName + "\" - Undo operation: " + m_undo.CurrentUndoItem.Action.ToString();
            }
        }
        #endregion        

        #endregion
        private void m_exceuteCurrentUndo_Click(object sender, EventArgs e)
        {
            m_imageForm.Execute(PsAction.ExecuteUndo);
        }

        public void DoTimerTick()
        {            
        }

        public void DisposeCurrentImage()
        {            
        }

        public void SetCurrentImage(PictureBox ctl)
        {
            // The control's existing image is disposed before it is replaced, so ctl.Image must
            // not be null here. The new Bitmap gives the control its own copy instead of
            // CurrentImage itself.
            ctl.Image.Dispose();
            ctl.Image = new Bitmap(m_undo.CurrentImage);
        }

        private void m_exitUndoMode_Click(object sender, EventArgs e)
        {
            // Leaving undo mode goes through the image form's Execute, just like the other
            // buttons.
            m_imageForm.Execute(PsAction.ToggleUndoMode);
        }

        public int CurrentImageDuration()
        {
            // A duration of zero is returned for every image.
            return 0;
        }
        #endregion

       
    }
}
