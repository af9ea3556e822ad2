/*
 * A dialog that takes a part-worths file and a random draws file and, when Begin is clicked,
 * passes both paths, the checkbox state and ConstraintInfo to TieDraws.DoTieDraws, with the form
 * itself as the progress window. The Begin link is enabled only while both browsers hold valid
 * names, and choosing the part-worths file proposes a matching draws path if none is set. The
 * IProgressWindow members show and move the status-strip bar and let the running work poll the
 * flag that the Cancel link sets. The result text goes to ReportToUser; on success the form
 * closes, and on failure the inputs are unlocked and the form stays open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CoTieDrawsLib;
using BRASATEC.Application;
using BRASATEC.Data.CBC;
using BRASATEC.Data.Legacy;
using BRASATEC.Forms.Controls;

namespace BRASATEC.Forms.CBC
{
    public class TieDrawsForm : Form, IProgressWindow
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDescription;
        private BRASATEC.Forms.Controls.GroupPanel groupHbu;
        private BRASATEC.Forms.Controls.FileBrowser browserHbu;
        private BRASATEC.Forms.Controls.GroupPanel groupDra;
        private BRASATEC.Forms.Controls.FileBrowser browserDra;
        private System.Windows.Forms.CheckBox ckUseConstraints;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgress;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelCancel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelBegin;

        /// <summary>
        /// Passed to DoTieDraws on every run, together with the checkbox state, whether or not the
        /// box is ticked.
        /// </summary>
        public ICBCConstraintInfo ConstraintInfo { get; set; }
        public string ProjectPath { get; set; }
        /// <summary>
        /// Set by the Cancel link and cleared at each Begin; PumpCheckIsCanceled pumps messages
        /// before returning it, so a click can register while DoTieDraws runs synchronously on the
        /// UI thread.
        /// </summary>
        protected bool bCanceled = false;
        /// <summary>
        /// Decides whether ShowProgress reveals the Cancel link; nothing in this form changes it
        /// from true.
        /// </summary>
        protected bool bCancelEnabled = true;

        // Event declarations
        public delegate void TextReportHandler(string strReport);
        public event TextReportHandler ReportToUser;
        public event EventHandler OnlineHelpRequested;

        public TieDrawsForm()
        {
            InitializeComponent();

            // These filters must be set after InitializeComponent, because the designer code sets
            // both FileFilter values to empty.
            browserHbu.FileFilter = LegacyUtilityFile.FileFilter;
            browserDra.FileFilter = LegacyUtilityFile.DrawFileFilter;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TieDrawsForm));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupHbu = new BRASATEC.Forms.Controls.GroupPanel();
            this.browserHbu = new BRASATEC.Forms.Controls.FileBrowser();
            this.groupDra = new BRASATEC.Forms.Controls.GroupPanel();
            this.browserDra = new BRASATEC.Forms.Controls.FileBrowser();
            this.ckUseConstraints = new System.Windows.Forms.CheckBox();
            this.status = new System.Windows.Forms.StatusStrip();
            this.toolStripProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabelCancel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelBegin = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupHbu.SuspendLayout();
            this.groupDra.SuspendLayout();
            this.status.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(570, 151);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // groupHbu
            // 
            this.groupHbu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupHbu.BackColor = System.Drawing.SystemColors.Window;
            this.groupHbu.Controls.Add(this.browserHbu);
            this.groupHbu.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupHbu.Location = new System.Drawing.Point(12, 129);
            this.groupHbu.Name = "groupHbu";
            this.groupHbu.ShowClose = false;
            this.groupHbu.Size = new System.Drawing.Size(570, 50);
            this.groupHbu.StartColor = System.Drawing.SystemColors.Control;
            this.groupHbu.TabIndex = 1;
            this.groupHbu.TabStop = false;
            this.groupHbu.Text = "Part Worths File (*.hbu)";
            // 
            // browserHbu
            // 
            this.browserHbu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.browserHbu.BrowseButtonText = "Browse...";
            this.browserHbu.BrowseDialogTitle = "";
            this.browserHbu.DefaultFolder = "";
            this.browserHbu.ErrorColor = System.Drawing.Color.Red;
            this.browserHbu.FileFilter = "";
            this.browserHbu.FileMustExist = true;
            this.browserHbu.FileName = "";
            this.browserHbu.FileNotFoundText = "The file does not exist.";
            this.browserHbu.GlobalizationTag = "tagFileBrowser";
            this.browserHbu.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserHbu.Location = new System.Drawing.Point(3, 23);
            this.browserHbu.Name = "browserHbu";
            this.browserHbu.Size = new System.Drawing.Size(564, 20);
            this.browserHbu.TabIndex = 0;
            this.browserHbu.TextColor = System.Drawing.SystemColors.WindowText;
            this.browserHbu.FileNameChanged += new BRASATEC.Application.FileNameChangedHandler(this.browserHbu_FileNameChanged);
            // 
            // groupDra
            // 
            this.groupDra.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupDra.BackColor = System.Drawing.SystemColors.Window;
            this.groupDra.Controls.Add(this.browserDra);
            this.groupDra.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupDra.Location = new System.Drawing.Point(12, 185);
            this.groupDra.Name = "groupDra";
            this.groupDra.ShowClose = false;
            this.groupDra.Size = new System.Drawing.Size(570, 50);
            this.groupDra.StartColor = System.Drawing.SystemColors.Control;
            this.groupDra.TabIndex = 2;
            this.groupDra.TabStop = false;
            this.groupDra.Text = "Random Draws File (*.dra)";
            // 
            // browserDra
            // 
            this.browserDra.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.browserDra.BrowseButtonText = "Browse...";
            this.browserDra.BrowseDialogTitle = "";
            this.browserDra.DefaultFolder = "";
            this.browserDra.ErrorColor = System.Drawing.Color.Red;
            this.browserDra.FileFilter = "";
            this.browserDra.FileMustExist = true;
            this.browserDra.FileName = "";
            this.browserDra.FileNotFoundText = "The file does not exist.";
            this.browserDra.GlobalizationTag = "tagFileBrowser";
            this.browserDra.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserDra.Location = new System.Drawing.Point(3, 23);
            this.browserDra.Name = "browserDra";
            this.browserDra.Size = new System.Drawing.Size(564, 20);
            this.browserDra.TabIndex = 0;
            this.browserDra.TextColor = System.Drawing.SystemColors.WindowText;
            this.browserDra.FileNameChanged += new BRASATEC.Application.FileNameChangedHandler(this.browserDra_FileNameChanged);
            // 
            // ckUseConstraints
            // 
            this.ckUseConstraints.AutoSize = true;
            this.ckUseConstraints.Checked = true;
            this.ckUseConstraints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckUseConstraints.Location = new System.Drawing.Point(12, 241);
            this.ckUseConstraints.Name = "ckUseConstraints";
            this.ckUseConstraints.Size = new System.Drawing.Size(211, 17);
            this.ckUseConstraints.TabIndex = 8;
            this.ckUseConstraints.Text = "Use the constraints found in the project";
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgress,
            this.toolStripLabelCancel,
            this.toolStripLabelBegin});
            this.status.Location = new System.Drawing.Point(0, 274);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(594, 22);
            this.status.SizingGrip = false;
            this.status.TabIndex = 11;
            this.status.Text = "statusStrip1";
            // 
            // toolStripProgress
            // 
            this.toolStripProgress.Name = "toolStripProgress";
            this.toolStripProgress.Size = new System.Drawing.Size(350, 16);
            this.toolStripProgress.Step = 1;
            this.toolStripProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgress.Visible = false;
            // 
            // toolStripLabelCancel
            // 
            this.toolStripLabelCancel.BackColor = System.Drawing.Color.Transparent;
            this.toolStripLabelCancel.IsLink = true;
            this.toolStripLabelCancel.Name = "toolStripLabelCancel";
            this.toolStripLabelCancel.Size = new System.Drawing.Size(239, 17);
            this.toolStripLabelCancel.Spring = true;
            this.toolStripLabelCancel.Text = "Cancel";
            this.toolStripLabelCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripLabelCancel.Visible = false;
            this.toolStripLabelCancel.Click += new System.EventHandler(this.toolStripLabelCancel_Click);
            // 
            // toolStripLabelBegin
            // 
            this.toolStripLabelBegin.BackColor = System.Drawing.Color.Transparent;
            this.toolStripLabelBegin.Enabled = false;
            this.toolStripLabelBegin.IsLink = true;
            this.toolStripLabelBegin.Name = "toolStripLabelBegin";
            this.toolStripLabelBegin.Size = new System.Drawing.Size(579, 17);
            this.toolStripLabelBegin.Spring = true;
            this.toolStripLabelBegin.Text = "Begin";
            this.toolStripLabelBegin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripLabelBegin.Click += new System.EventHandler(this.toolStripLabelBegin_Click);
            // 
            // TieDrawsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(594, 296);
            this.Controls.Add(this.status);
            this.Controls.Add(this.ckUseConstraints);
            this.Controls.Add(this.groupDra);
            this.Controls.Add(this.groupHbu);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "TieDrawsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tie Draws";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormTieDraws_KeyUp);
            this.groupHbu.ResumeLayout(false);
            this.groupDra.ResumeLayout(false);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void browserHbu_FileNameChanged(string strFileName)
        {
            // Fills the draws path only when it is empty, so a path the user already chose is
            // kept; for example, a valid study.hbu proposes study with the draw-file extension in
            // the same folder.
            if (string.IsNullOrEmpty(browserDra.FileName) && !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid)
                browserDra.FileName = Path.ChangeExtension(browserHbu.FileName, LegacyUtilityFile.DrawFileExtension);

            // Begin needs both names present and valid; the draws handler repeats the same test,
            // so a change to either file updates it.
            toolStripLabelBegin.Enabled = !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid && !string.IsNullOrEmpty(browserDra.FileName) && browserDra.IsValid;

        }

        private void browserDra_FileNameChanged(string strFileName)
        {
            toolStripLabelBegin.Enabled = !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid && !string.IsNullOrEmpty(browserDra.FileName) && browserDra.IsValid;
        }

        private void toolStripLabelBegin_Click(object sender, EventArgs e)
        {
            // strResults receives the result text from DoTieDraws by ref, or the reason on failure,
            // and is reported either way.
            string strHbu = browserHbu.FileName;
            string strDra = browserDra.FileName;
            string strResults = String.Empty;

            // Inputs stay locked during the run so the files and the constraint choice cannot
            // change under the work.
            browserHbu.Enabled = false;
            browserDra.Enabled = false;
            ckUseConstraints.Enabled = false;

            // Reset here so a Cancel left over from an earlier run does not stop this one at once.
            bCanceled = false;

            if (!TieDraws.DoTieDraws(strHbu, strDra, ckUseConstraints.Checked, ConstraintInfo, this, ref strResults))
            {
                // After a failed run the dialog stays open with its inputs restored so the user
                // can adjust them and retry.
                browserHbu.Enabled = true;
                browserDra.Enabled = true;
                ckUseConstraints.Enabled = true;
                if (ReportToUser != null)
                    ReportToUser(strResults);
                return;
            }

            if (ReportToUser != null)
                ReportToUser(strResults);

            Close();
        }

        private void toolStripLabelCancel_Click(object sender, EventArgs e)
        {
            bCanceled = true;
        }

        private void FormTieDraws_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                if (OnlineHelpRequested != null)
                    OnlineHelpRequested(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        #region IProgressWindow Implementation
        public void SetParentWindow(int hWnd)
        {
            // The scripting host passes a window handle to the wrappers.  But the wrappers excepts
            // the parent to be of type Form, which does not have a handle constructor.
            // Since the window hasn't been shown, and there's not much we can do with a handle anyway, I'm just doing nothing here
        }

        public void ShowProgress(string bstrTitle)
        {
            toolStripProgress.Visible = true;
            toolStripLabelBegin.Visible = false;
            toolStripLabelCancel.Visible = bCancelEnabled;
        }

        public void AddMessage(string bstrText, double dProgress)
        {
            // Maps a 0..1 fraction onto the bar's default 0..100 range, so 0.37 becomes 37;
            // DoEvents lets the bar repaint while the UI thread is busy.
            toolStripProgress.Value = Convert.ToInt32(dProgress * 100);
            System.Windows.Forms.Application.DoEvents();
        }

        public bool UserQuery(string bstrText)
        {
            throw new NotSupportedException();
        }

        public bool PumpCheckIsCanceled()
        {
            System.Windows.Forms.Application.DoEvents();
            return bCanceled;
        }

        public void PumpUntilClose()
        {
            // Loops until Cancel is clicked, pumping messages each pass so the link stays
            // clickable.
            while (!PumpCheckIsCanceled())
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public void HideProgress()
        {
            toolStripProgress.Visible = false;
            toolStripLabelBegin.Visible = true;
            toolStripLabelCancel.Visible = false;
        }

        public void SetFinalReport(string bstrReport)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
