/*
 * Shows the screen saver's options dialog on three tabs (General, Picture, Video) and round-trips
 * its settings. The constructor fills every control from Properties.Settings.Default, except the
 * album and undo folders, which come from PhotoAlbumOptions.The. The two read-only folder boxes
 * change only through the shared folder browser. The other handlers wired to controls have empty
 * bodies, so nothing is stored until OK copies every control back into the settings, saves them
 * and closes the form. Cancel writes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// Form to configure various aspects of screen saver
    /// </summary>
    public class OptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// One dialog serves both browse buttons, so each handler sets SelectedPath and
        /// ShowNewFolderButton before showing it rather than relying on what the last use left
        /// behind.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button PhotoDirBrowser;
        private System.Windows.Forms.TextBox photoAlbumDirectory;
        private System.Windows.Forms.CheckBox pictureNameToggle;
        /// <summary>
        /// Limited to 1 through 60 in InitializeComponent; the constructor assigns the stored
        /// TimeInterval here, and NumericUpDown throws ArgumentOutOfRangeException for a value
        /// outside that range.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_timeInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox m_undoPatameters;
        private System.Windows.Forms.TextBox m_undoDirLabel;
        private System.Windows.Forms.Button m_undoFolder;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.TabControl m_optionsTab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Ranges from -10000 to 0 in InitializeComponent; the stored VideoVolume is written to
        /// Value as is, and an out-of-range value makes the TrackBar throw.
        /// </summary>
        private System.Windows.Forms.TrackBar m_videoVolume;
        private System.Windows.Forms.ComboBox m_videoMode;
        private System.Windows.Forms.CheckBox m_welcomeScreen;
        private System.Windows.Forms.CheckBox m_inclueRotateUndo;
        private System.Windows.Forms.TabPage tabPage3;
        /// <summary>
        /// No Minimum or Maximum is set in InitializeComponent, so the NumericUpDown defaults of 0
        /// to 100 bound the stored ExcludeResolutionRatio.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_excludeResolutionRatio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox m_cropToFit;
        private CheckBox m_excludeVideos;
        /// <summary>
        /// Holds designer-created components and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Raised when the user changed the Album Directory.
        public event AlbumFolderChangedHandler AlbumFolderChanged;

        /// <summary>
        /// Standard constructor
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();
            this.photoAlbumDirectory.Text = PhotoAlbumOptions.The.PhotoAlbumDirectory;
            this.pictureNameToggle.Checked = Properties.Settings.Default.DisplayImageName;
            m_cropToFit.Checked = Properties.Settings.Default.CropToFit;
            m_welcomeScreen.Checked = Properties.Settings.Default.WelcomeScreen;
            m_inclueRotateUndo.Checked = Properties.Settings.Default.IncludeRotationUndo;
            m_excludeVideos.Checked = Properties.Settings.Default.ExcludeVideos;
            m_undoDirLabel.Text = PhotoAlbumOptions.The.UndoFolder;
            m_timeInterval.Value = Properties.Settings.Default.TimeInterval;
            m_excludeResolutionRatio.Value = Properties.Settings.Default.ExcludeResolutionRatio;
            // now setup the volume trackbar...
            m_videoVolume.Value = Properties.Settings.Default.VideoVolume;
            // and the combobox
            m_videoMode.DataSource = new VideoModeItem[] { 
                new VideoModeItem("Crop to Fit",    VideoMode.CropToFit), 
                new VideoModeItem("Strech to Fit",  VideoMode.StrechToFit),
                new VideoModeItem("Keep Aspect Ratio",  VideoMode.KeepAspectRatio) };
            // Display and Value are read by name from each VideoModeItem; ValueMember must be set
            // before SelectedValue below, since the selection is found by comparing the stored
            // mode with each item's Value.
            m_videoMode.DisplayMember = "Display";
            m_videoMode.ValueMember = "Value";
            // The stored int is cast to VideoMode so it can equal the enum values held by the list
            // items.
            m_videoMode.SelectedValue = (VideoMode)Properties.Settings.Default.VideoMode;
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
        }


        // Browse for an Album Folder
        private void PhotoDirBrowser_Click(object sender, EventArgs e)
        {
            // The starting path comes from PhotoAlbumOptions.The, not from the text box.
            this.folderBrowserDialog.SelectedPath = PhotoAlbumOptions.The.PhotoAlbumDirectory;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // Only OK updates the text box; a cancelled browse keeps the previous path.
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.photoAlbumDirectory.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void pictureNameToggle_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_timeInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void m_undoFolder_Click(object sender, EventArgs e)
        {
            // Starts from the saved UndoFolder setting, while the text box was loaded from
            // PhotoAlbumOptions.The.UndoFolder; unlike the album browse, new folders may be
            // created here.
            this.folderBrowserDialog.SelectedPath = Properties.Settings.Default.UndoFolder;
            this.folderBrowserDialog.ShowNewFolderButton = true;
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.m_undoDirLabel.Text = this.folderBrowserDialog.SelectedPath;
            }

        }

        private void m_usePhotoAlbumDirectory_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_cropToFit_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty; the button's DialogResult of Cancel, set in InitializeComponent, is what ends a
        /// modal dialog, and no setting is written.
        /// </summary>
        private void m_cancel_Click(object sender, EventArgs e)
        {

        }

        // OK Button select
        private void m_ok_Click(object sender, EventArgs e)
        {
            // The comparison is against the saved setting, so AlbumFolderChanged fires only when
            // the chosen directory differs from what is stored; picking the same folder again
            // raises nothing.
            if (Properties.Settings.Default.PhotoAlbumDirectory != photoAlbumDirectory.Text)
            {
                Properties.Settings.Default.PhotoAlbumDirectory = photoAlbumDirectory.Text;
                // Raised before the remaining settings are assigned and before Save, so a handler
                // sees the new PhotoAlbumDirectory in Properties.Settings.Default but every other
                // value as it was, none of them persisted yet.
                if (AlbumFolderChanged != null)
                    AlbumFolderChanged();
            }
            Properties.Settings.Default.UndoFolder = this.m_undoDirLabel.Text;
            Properties.Settings.Default.CropToFit = this.m_cropToFit.Checked;
            Properties.Settings.Default.DisplayImageName = this.pictureNameToggle.Checked;
            Properties.Settings.Default.WelcomeScreen = this.m_welcomeScreen.Checked;
            Properties.Settings.Default.IncludeRotationUndo = this.m_inclueRotateUndo.Checked;
            Properties.Settings.Default.ExcludeVideos = this.m_excludeVideos.Checked;
            Properties.Settings.Default.TimeInterval = (int)this.m_timeInterval.Value;
            Properties.Settings.Default.ExcludeResolutionRatio = (int)this.m_excludeResolutionRatio.Value;
            Properties.Settings.Default.VideoVolume = m_videoVolume.Value;
            // The selected VideoMode is stored as an int, the reverse of the cast made in the
            // constructor.
            Properties.Settings.Default.VideoMode = (int)m_videoMode.SelectedValue;
            // Save persists every assignment above in one call; Close follows so the dialog ends
            // only after the settings are written.
            Properties.Settings.Default.Save();
            Close();
        }

        private void m_advanced_Click(object sender, EventArgs e)
        {

        }

        private void m_videoVolume_Scroll(object sender, EventArgs e)
        {

        }

        private void m_videoMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer; the base
            // Form then releases its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.PhotoDirBrowser = new System.Windows.Forms.Button();
            this.photoAlbumDirectory = new System.Windows.Forms.TextBox();
            this.pictureNameToggle = new System.Windows.Forms.CheckBox();
            this.m_timeInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.m_undoPatameters = new System.Windows.Forms.GroupBox();
            this.m_inclueRotateUndo = new System.Windows.Forms.CheckBox();
            this.m_undoFolder = new System.Windows.Forms.Button();
            this.m_undoDirLabel = new System.Windows.Forms.TextBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_optionsTab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_welcomeScreen = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.m_excludeResolutionRatio = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.m_cropToFit = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_videoMode = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_videoVolume = new System.Windows.Forms.TrackBar();
            this.m_excludeVideos = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeInterval)).BeginInit();
            this.m_undoPatameters.SuspendLayout();
            this.m_optionsTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_excludeResolutionRatio)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_videoVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Select Photo Album Directory";
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // PhotoDirBrowser
            // 
            this.PhotoDirBrowser.Location = new System.Drawing.Point(225, 79);
            this.PhotoDirBrowser.Name = "PhotoDirBrowser";
            this.PhotoDirBrowser.Size = new System.Drawing.Size(88, 23);
            this.PhotoDirBrowser.TabIndex = 0;
            this.PhotoDirBrowser.Text = "Browse...";
            this.PhotoDirBrowser.UseVisualStyleBackColor = true;
            this.PhotoDirBrowser.Click += new System.EventHandler(this.PhotoDirBrowser_Click);
            // 
            // photoAlbumDirectory
            // 
            this.photoAlbumDirectory.Location = new System.Drawing.Point(6, 81);
            this.photoAlbumDirectory.Name = "photoAlbumDirectory";
            this.photoAlbumDirectory.ReadOnly = true;
            this.photoAlbumDirectory.Size = new System.Drawing.Size(212, 20);
            this.photoAlbumDirectory.TabIndex = 1;
            // 
            // pictureNameToggle
            // 
            this.pictureNameToggle.AutoSize = true;
            this.pictureNameToggle.Location = new System.Drawing.Point(6, 35);
            this.pictureNameToggle.Name = "pictureNameToggle";
            this.pictureNameToggle.Size = new System.Drawing.Size(120, 17);
            this.pictureNameToggle.TabIndex = 2;
            this.pictureNameToggle.Text = "Display image name";
            this.pictureNameToggle.UseVisualStyleBackColor = true;
            this.pictureNameToggle.CheckedChanged += new System.EventHandler(this.pictureNameToggle_CheckedChanged);
            // 
            // m_timeInterval
            // 
            this.m_timeInterval.Location = new System.Drawing.Point(6, 6);
            this.m_timeInterval.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.m_timeInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_timeInterval.Name = "m_timeInterval";
            this.m_timeInterval.Size = new System.Drawing.Size(39, 20);
            this.m_timeInterval.TabIndex = 3;
            this.m_timeInterval.Tag = "";
            this.m_timeInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_timeInterval.ValueChanged += new System.EventHandler(this.m_timeInterval_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Time Interval";
            // 
            // m_undoPatameters
            // 
            this.m_undoPatameters.Controls.Add(this.m_inclueRotateUndo);
            this.m_undoPatameters.Controls.Add(this.m_undoFolder);
            this.m_undoPatameters.Controls.Add(this.m_undoDirLabel);
            this.m_undoPatameters.Location = new System.Drawing.Point(3, 107);
            this.m_undoPatameters.Name = "m_undoPatameters";
            this.m_undoPatameters.Size = new System.Drawing.Size(310, 67);
            this.m_undoPatameters.TabIndex = 5;
            this.m_undoPatameters.TabStop = false;
            this.m_undoPatameters.Text = "Undo Options";
            // 
            // m_inclueRotateUndo
            // 
            this.m_inclueRotateUndo.AutoSize = true;
            this.m_inclueRotateUndo.Location = new System.Drawing.Point(7, 46);
            this.m_inclueRotateUndo.Name = "m_inclueRotateUndo";
            this.m_inclueRotateUndo.Size = new System.Drawing.Size(145, 17);
            this.m_inclueRotateUndo.TabIndex = 5;
            this.m_inclueRotateUndo.Text = "Include Rotate Operation";
            this.m_inclueRotateUndo.UseVisualStyleBackColor = true;
            // 
            // m_undoFolder
            // 
            this.m_undoFolder.Location = new System.Drawing.Point(217, 19);
            this.m_undoFolder.Name = "m_undoFolder";
            this.m_undoFolder.Size = new System.Drawing.Size(87, 21);
            this.m_undoFolder.TabIndex = 4;
            this.m_undoFolder.Text = "Undo folder...";
            this.m_undoFolder.UseVisualStyleBackColor = true;
            this.m_undoFolder.Click += new System.EventHandler(this.m_undoFolder_Click);
            // 
            // m_undoDirLabel
            // 
            this.m_undoDirLabel.Location = new System.Drawing.Point(6, 19);
            this.m_undoDirLabel.Name = "m_undoDirLabel";
            this.m_undoDirLabel.ReadOnly = true;
            this.m_undoDirLabel.Size = new System.Drawing.Size(212, 20);
            this.m_undoDirLabel.TabIndex = 2;
            // 
            // m_ok
            // 
            this.m_ok.Location = new System.Drawing.Point(12, 301);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new System.Drawing.Size(75, 23);
            this.m_ok.TabIndex = 5;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.m_ok_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(247, 301);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new System.Drawing.Size(75, 23);
            this.m_cancel.TabIndex = 8;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_optionsTab
            // 
            this.m_optionsTab.Controls.Add(this.tabPage1);
            this.m_optionsTab.Controls.Add(this.tabPage3);
            this.m_optionsTab.Controls.Add(this.tabPage2);
            this.m_optionsTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_optionsTab.Location = new System.Drawing.Point(0, 0);
            this.m_optionsTab.Name = "m_optionsTab";
            this.m_optionsTab.RightToLeftLayout = true;
            this.m_optionsTab.SelectedIndex = 0;
            this.m_optionsTab.Size = new System.Drawing.Size(334, 285);
            this.m_optionsTab.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.m_welcomeScreen);
            this.tabPage1.Controls.Add(this.pictureNameToggle);
            this.tabPage1.Controls.Add(this.m_timeInterval);
            this.tabPage1.Controls.Add(this.m_undoPatameters);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.PhotoDirBrowser);
            this.tabPage1.Controls.Add(this.photoAlbumDirectory);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(326, 259);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_welcomeScreen
            // 
            this.m_welcomeScreen.AutoSize = true;
            this.m_welcomeScreen.Location = new System.Drawing.Point(6, 58);
            this.m_welcomeScreen.Name = "m_welcomeScreen";
            this.m_welcomeScreen.Size = new System.Drawing.Size(100, 17);
            this.m_welcomeScreen.TabIndex = 7;
            this.m_welcomeScreen.Text = "Welcom screen";
            this.m_welcomeScreen.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.m_excludeResolutionRatio);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.m_cropToFit);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(326, 259);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Picture";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // m_excludeResolutionRatio
            // 
            this.m_excludeResolutionRatio.Location = new System.Drawing.Point(6, 29);
            this.m_excludeResolutionRatio.Name = "m_excludeResolutionRatio";
            this.m_excludeResolutionRatio.Size = new System.Drawing.Size(39, 20);
            this.m_excludeResolutionRatio.TabIndex = 10;
            this.m_excludeResolutionRatio.Tag = "";
            this.m_excludeResolutionRatio.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Exclude Resolution Ratio";
            // 
            // m_cropToFit
            // 
            this.m_cropToFit.AutoSize = true;
            this.m_cropToFit.Location = new System.Drawing.Point(8, 6);
            this.m_cropToFit.Name = "m_cropToFit";
            this.m_cropToFit.Size = new System.Drawing.Size(106, 17);
            this.m_cropToFit.TabIndex = 7;
            this.m_cropToFit.Text = "Crop to fit screen";
            this.m_cropToFit.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.m_excludeVideos);
            this.tabPage2.Controls.Add(this.m_videoMode);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.m_videoVolume);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(326, 259);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Video";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_videoMode
            // 
            this.m_videoMode.FormattingEnabled = true;
            this.m_videoMode.Location = new System.Drawing.Point(9, 80);
            this.m_videoMode.Name = "m_videoMode";
            this.m_videoMode.Size = new System.Drawing.Size(121, 21);
            this.m_videoMode.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Volume";
            // 
            // m_videoVolume
            // 
            this.m_videoVolume.LargeChange = 5000;
            this.m_videoVolume.Location = new System.Drawing.Point(9, 28);
            this.m_videoVolume.Maximum = 0;
            this.m_videoVolume.Minimum = -10000;
            this.m_videoVolume.Name = "m_videoVolume";
            this.m_videoVolume.Size = new System.Drawing.Size(200, 45);
            this.m_videoVolume.SmallChange = 1000;
            this.m_videoVolume.TabIndex = 0;
            this.m_videoVolume.TickFrequency = 1000;
            this.m_videoVolume.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.m_videoVolume.Value = -10000;
            this.m_videoVolume.Scroll += new System.EventHandler(this.m_videoVolume_Scroll);
            // 
            // m_excludeVideos
            // 
            this.m_excludeVideos.AutoSize = true;
            this.m_excludeVideos.Location = new System.Drawing.Point(9, 7);
            this.m_excludeVideos.Name = "m_excludeVideos";
            this.m_excludeVideos.Size = new System.Drawing.Size(99, 17);
            this.m_excludeVideos.TabIndex = 3;
            this.m_excludeVideos.Text = "Exclude Videos";
            this.m_excludeVideos.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 336);
            this.Controls.Add(this.m_optionsTab);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.Text = "Photo Album Options";
            ((System.ComponentModel.ISupportInitialize)(this.m_timeInterval)).EndInit();
            this.m_undoPatameters.ResumeLayout(false);
            this.m_undoPatameters.PerformLayout();
            this.m_optionsTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_excludeResolutionRatio)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_videoVolume)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


 
    }
}
