namespace BRASATEC.Forms.CBC
{
    partial class ChoToChsConverterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoToChsConverterForm));
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupSource = new BRASATEC.Forms.Controls.GroupPanel();
            this.browserCho = new BRASATEC.Forms.Controls.FileBrowser();
            this.groupResponse = new BRASATEC.Forms.Controls.GroupPanel();
            this.browserResponse = new BRASATEC.Forms.Controls.FileBrowser();
            this.status = new System.Windows.Forms.StatusStrip();
            this.toolStripProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabelCancel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelBegin = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupSource.SuspendLayout();
            this.groupResponse.SuspendLayout();
            this.status.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(570, 112);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // groupSource
            // 
            this.groupSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSource.BackColor = System.Drawing.SystemColors.Window;
            this.groupSource.Controls.Add(this.browserCho);
            this.groupSource.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupSource.Location = new System.Drawing.Point(12, 124);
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
            this.browserCho.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            // groupResponse
            // 
            this.groupResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupResponse.BackColor = System.Drawing.SystemColors.Window;
            this.groupResponse.Controls.Add(this.browserResponse);
            this.groupResponse.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupResponse.Location = new System.Drawing.Point(12, 180);
            this.groupResponse.Name = "groupResponse";
            this.groupResponse.ShowClose = false;
            this.groupResponse.Size = new System.Drawing.Size(570, 50);
            this.groupResponse.StartColor = System.Drawing.SystemColors.Control;
            this.groupResponse.TabIndex = 2;
            this.groupResponse.TabStop = false;
            this.groupResponse.Text = "Response File (*.csv)";
            // 
            // browserResponse
            // 
            this.browserResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.browserResponse.BrowseButtonText = "Browse...";
            this.browserResponse.BrowseDialogTitle = "";
            this.browserResponse.DefaultFolder = "";
            this.browserResponse.ErrorColor = System.Drawing.Color.Red;
            this.browserResponse.FileFilter = "";
            this.browserResponse.FileMustExist = true;
            this.browserResponse.FileName = "";
            this.browserResponse.FileNotFoundText = "The file does not exist.";
            this.browserResponse.GlobalizationTag = "tagFileBrowser";
            this.browserResponse.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserResponse.Location = new System.Drawing.Point(3, 23);
            this.browserResponse.Name = "browserResponse";
            this.browserResponse.Size = new System.Drawing.Size(564, 20);
            this.browserResponse.TabIndex = 0;
            this.browserResponse.TextColor = System.Drawing.SystemColors.WindowText;
            this.browserResponse.FileNameChanged += new BRASATEC.Application.FileNameChangedHandler(this.browser_FileNameChanged);
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgress,
            this.toolStripLabelCancel,
            this.toolStripLabelBegin});
            this.status.Location = new System.Drawing.Point(0, 244);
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
            // ChoToChsConverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(594, 266);
            this.Controls.Add(this.status);
            this.Controls.Add(this.groupResponse);
            this.Controls.Add(this.groupSource);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ChoToChsConverterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert .cho to .chs";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChoToChsConverterForm_KeyUp);
            this.groupSource.ResumeLayout(false);
            this.groupResponse.ResumeLayout(false);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private Forms.Controls.GroupPanel groupSource;
        private Forms.Controls.FileBrowser browserCho;
        private Forms.Controls.GroupPanel groupResponse;
        private Forms.Controls.FileBrowser browserResponse;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgress;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelCancel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelBegin;
    }
}
