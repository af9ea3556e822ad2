/*
 * A dialog that converts one choice file into a CSV file written beside it, by calling
 * ChoToCSVConverter.Convert with the form's CurrentCulture and the form itself as the progress
 * meter. Begin becomes clickable only while the chosen file name is valid. On click the form locks
 * the browser, hides Cancel, switches the bar to marquee and shows it before converting. Whatever
 * the outcome, one success or error message is sent to ReportToUser and the form closes. The
 * IProgressMeter members map range, position and step calls onto the status-strip bar and pump
 * messages so it repaints.
 */
using System;
using System.Windows.Forms;
using BRASATEC.Application;
using BRASATEC.Data.CBC;
using BRASATEC.Data.IO;

namespace BRASATEC.Forms.CBC
{
    public class ChoToCSVConverterForm : Form, IProgressMeter
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDescription;
        private BRASATEC.Forms.Controls.GroupPanel groupSource;
        private BRASATEC.Forms.Controls.FileBrowser browserCho;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgress;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelCancel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelBegin;

        // Properties
        public string DefaultFolder { set { browserCho.DefaultFolder = value; } }
        /// <summary>
        /// Defaults to the current culture in the constructor and is passed to Convert, so callers
        /// set it before Begin is clicked.
        /// </summary>
        public System.Globalization.CultureInfo CurrentCulture { get; set; }

        // Member Variables
        protected bool bCanceled = false;
        /// <summary>
        /// Begin reads it to decide whether Cancel shows; EnableCancel replaces it and returns the
        /// previous value.
        /// </summary>
        protected bool bCancelEnabled = true;

        // Event declarations
        public delegate void TextReportHandler(string strReport);
        public event TextReportHandler ReportToUser;
        public event EventHandler OnlineHelpRequested;

        public ChoToCSVConverterForm()
        {
            InitializeComponent();

            this.DefaultFolder = System.IO.Directory.GetCurrentDirectory();
            this.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

            browserCho.FileFilter = LegacyChoFile.ChoFileFilter;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoToCSVConverterForm));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupSource = new BRASATEC.Forms.Controls.GroupPanel();
            this.browserCho = new BRASATEC.Forms.Controls.FileBrowser();
            this.status = new System.Windows.Forms.StatusStrip();
            this.toolStripProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabelCancel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelBegin = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupSource.SuspendLayout();
            this.status.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(570, 59);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // groupSource
            // 
            this.groupSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupSource.BackColor = System.Drawing.SystemColors.Window;
            this.groupSource.Controls.Add(this.browserCho);
            this.groupSource.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupSource.Location = new System.Drawing.Point(12, 71);
            this.groupSource.Name = "groupSource";
            this.groupSource.ShowClose = false;
            this.groupSource.Size = new System.Drawing.Size(570, 50);
            this.groupSource.StartColor = System.Drawing.SystemColors.Control;
            this.groupSource.TabIndex = 1;
            this.groupSource.TabStop = false;
            this.groupSource.Text = "Source File (*.cho)";
            // 
            // browserCho
            // 
            this.browserCho.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.browserCho.BrowseButtonText = "Browse...";
            this.browserCho.BrowseDialogTitle = "";
            this.browserCho.DefaultFolder = "";
            this.browserCho.ErrorColor = System.Drawing.Color.Red;
            this.browserCho.FileFilter = "";
            this.browserCho.FileMustExist = true;
            this.browserCho.FileName = "";
            this.browserCho.FileNotFoundText = "The file does not exist.";
            this.browserCho.GlobalizationTag = "tagFileBrowser";
            this.browserCho.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserCho.Location = new System.Drawing.Point(3, 23);
            this.browserCho.Name = "browserCho";
            this.browserCho.Size = new System.Drawing.Size(564, 20);
            this.browserCho.TabIndex = 0;
            this.browserCho.TextColor = System.Drawing.SystemColors.WindowText;
            this.browserCho.FileNameChanged += new BRASATEC.Application.FileNameChangedHandler(this.browser_FileNameChanged);
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgress,
            this.toolStripLabelCancel,
            this.toolStripLabelBegin});
            this.status.Location = new System.Drawing.Point(0, 134);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(594, 22);
            this.status.SizingGrip = false;
            this.status.TabIndex = 12;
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
            this.toolStripLabelCancel.Size = new System.Drawing.Size(289, 17);
            this.toolStripLabelCancel.Spring = true;
            this.toolStripLabelCancel.Text = "Cancel";
            this.toolStripLabelCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripLabelCancel.Visible = false;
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
            // ChoToCSVConverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(594, 156);
            this.Controls.Add(this.status);
            this.Controls.Add(this.groupSource);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ChoToCSVConverterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert .cho to .csv";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChoToCSVConverterForm_KeyUp);
            this.groupSource.ResumeLayout(false);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void browser_FileNameChanged(string strFileName)
        {
            toolStripLabelBegin.Enabled = !string.IsNullOrEmpty(browserCho.FileName) && browserCho.IsValid;
        }

        private void toolStripLabelBegin_Click(object sender, EventArgs e)
        {
            string strResults = string.Empty;

            try
            {
                string strChoFile = browserCho.FileName;
                // Only the extension is replaced, so data\wave1.cho becomes data\wave1 with the
                // CSV extension, in the same folder.
                string strCsvFile = System.IO.Path.ChangeExtension(strChoFile, CSVFile.FileExtension);

                browserCho.Enabled = false;

                // Cancel is hidden and the bar set to marquee before Begin shows it, so the run
                // shows an animated bar with no Cancel link.
                EnableCancel(false);
                EnableVisualProgress(false);
                Begin();

                // A false result carries its text in strResults; throwing it sends both failure
                // paths through the same catch and finally.
                if (!ChoToCSVConverter.Convert(strCsvFile, strChoFile, this.CurrentCulture, this, ref strResults))
                {
                    throw new Exception(strResults);
                }

                // strResults also carries the success text, so ReportToUser always receives exactly
                // one message.
                strResults = string.Format("The file '{0}' has been written successfully.", strCsvFile);
            }
            catch (Exception ex)
            {
                strResults = string.Format("The following error occurred: {0}", ex.Message);
            }
            finally
            {
                // Runs on every path, so the dialog closes after a single attempt whether the
                // conversion worked or not.
                if (ReportToUser != null)
                    ReportToUser(strResults);

                Close();
            }
        }

        private void ChoToCSVConverterForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                if (OnlineHelpRequested != null)
                    OnlineHelpRequested(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        #region IProgressMeter Implementation
        // Actions

        public void Begin()
        {
            toolStripProgress.Visible = true;
            toolStripLabelBegin.Visible = false;
            toolStripLabelCancel.Visible = bCancelEnabled;
        }

        public void End()
        {
            toolStripProgress.Visible = false;
            toolStripLabelBegin.Visible = true;
            toolStripLabelCancel.Visible = false;
        }

        public void EnableVisualProgress(bool bEnable)
        {
            // Continuous shows a real position; Marquee animates without one, for work of unknown
            // length.
            if (bEnable)
                toolStripProgress.Style = ProgressBarStyle.Continuous;
            else
                toolStripProgress.Style = ProgressBarStyle.Marquee;
        }

        public bool EnableCancel(bool bEnable)
        {
            // Returns the old setting so a caller can restore it later; the link is toggled now
            // only if the bar is already visible, and otherwise Begin applies the flag.
            bool bOldValue = bCancelEnabled;
            bCancelEnabled = bEnable;
            if (toolStripProgress.Visible)
                toolStripLabelCancel.Visible = bCancelEnabled;
            return bOldValue;
        }

        // Progress
        public void SetParameters(Int32 iMin, Int32 iMax)
        {
            SetParameters(iMin, iMax, 1);
        }

        public void SetParameters(Int32 iMin, Int32 iMax, Int32 iIncrement)
        {
            // Step is the amount PerformStep adds in IncrementPosition; for example, a range of
            // 0..200 with an increment of 5 fills after 40 steps.
            toolStripProgress.Minimum = iMin;
            toolStripProgress.Maximum = iMax;
            toolStripProgress.Step = iIncrement;
        }

        public void SetPosition(Int32 iPosition)
        {
            SetPosition(iPosition, String.Empty);
        }

        public void SetPosition(Int32 iPosition, string strMsg)
        {
            toolStripProgress.Value = iPosition;
            // DoEvents lets the bar repaint during the long synchronous conversion on the UI
            // thread.
            System.Windows.Forms.Application.DoEvents();
        }

        public void IncrementPosition()
        {
            IncrementPosition(String.Empty);
        }

        public void IncrementPosition(string strMsg)
        {
            toolStripProgress.PerformStep();
            System.Windows.Forms.Application.DoEvents();
        }

        public bool CheckForCancel()
        {
            // Pumps pending messages first so the window stays responsive while the conversion
            // holds the UI thread, then returns bCanceled.
            System.Windows.Forms.Application.DoEvents();
            return bCanceled;
        }
        #endregion
    }
}
