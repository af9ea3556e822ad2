namespace BRASATEC.Forms.Controls.CBC
{
    partial class DualCSVFileView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDesignFile = new System.Windows.Forms.Label();
            this.lblResponseFile = new System.Windows.Forms.Label();
            this.groupDataInfo = new BRASATEC.Forms.Controls.GroupPanel();
            this.groupResponseType = new BRASATEC.Forms.Controls.GroupBox();
            this.ckDualResponseNone = new System.Windows.Forms.CheckBox();
            this.rdConstantSum = new System.Windows.Forms.RadioButton();
            this.rdChoice = new System.Windows.Forms.RadioButton();
            this.browserResponseFile = new BRASATEC.Forms.Controls.FileBrowser();
            this.browserDesignFile = new BRASATEC.Forms.Controls.FileBrowser();
            this.groupDataInfo.SuspendLayout();
            this.groupResponseType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDesignFile
            // 
            this.lblDesignFile.AutoSize = true;
            this.lblDesignFile.Location = new System.Drawing.Point(-3, 0);
            this.lblDesignFile.Name = "lblDesignFile";
            this.lblDesignFile.Size = new System.Drawing.Size(56, 13);
            this.lblDesignFile.TabIndex = 2;
            this.lblDesignFile.Text = "Design file";
            // 
            // lblResponseFile
            // 
            this.lblResponseFile.AutoSize = true;
            this.lblResponseFile.Location = new System.Drawing.Point(-3, 39);
            this.lblResponseFile.Name = "lblResponseFile";
            this.lblResponseFile.Size = new System.Drawing.Size(71, 13);
            this.lblResponseFile.TabIndex = 6;
            this.lblResponseFile.Text = "Response file";
            // 
            // groupDataInfo
            // 
            this.groupDataInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDataInfo.BackColor = System.Drawing.SystemColors.Window;
            this.groupDataInfo.Controls.Add(this.groupResponseType);
            this.groupDataInfo.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupDataInfo.Location = new System.Drawing.Point(0, 81);
            this.groupDataInfo.Name = "groupDataInfo";
            this.groupDataInfo.ShowClose = false;
            this.groupDataInfo.Size = new System.Drawing.Size(600, 119);
            this.groupDataInfo.StartColor = System.Drawing.SystemColors.Control;
            this.groupDataInfo.TabIndex = 8;
            this.groupDataInfo.TabStop = false;
            this.groupDataInfo.Text = "Additional data information";
            // 
            // groupResponseType
            // 
            this.groupResponseType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupResponseType.Controls.Add(this.ckDualResponseNone);
            this.groupResponseType.Controls.Add(this.rdConstantSum);
            this.groupResponseType.Controls.Add(this.rdChoice);
            this.groupResponseType.DrawBox = false;
            this.groupResponseType.Location = new System.Drawing.Point(3, 23);
            this.groupResponseType.Name = "groupResponseType";
            this.groupResponseType.Size = new System.Drawing.Size(322, 96);
            this.groupResponseType.TabIndex = 5;
            this.groupResponseType.TabStop = false;
            this.groupResponseType.Text = "Response Type";
            // 
            // ckDualResponseNone
            // 
            this.ckDualResponseNone.AutoSize = true;
            this.ckDualResponseNone.Location = new System.Drawing.Point(34, 40);
            this.ckDualResponseNone.Name = "ckDualResponseNone";
            this.ckDualResponseNone.Size = new System.Drawing.Size(233, 17);
            this.ckDualResponseNone.TabIndex = 2;
            this.ckDualResponseNone.Text = "Response file contains \'dual response none\'";
            this.ckDualResponseNone.UseVisualStyleBackColor = true;
            // 
            // rdConstantSum
            // 
            this.rdConstantSum.AutoSize = true;
            this.rdConstantSum.Location = new System.Drawing.Point(14, 61);
            this.rdConstantSum.Name = "rdConstantSum";
            this.rdConstantSum.Size = new System.Drawing.Size(230, 17);
            this.rdConstantSum.TabIndex = 1;
            this.rdConstantSum.Text = "Chip allocation (response for each concept)";
            this.rdConstantSum.UseVisualStyleBackColor = true;
            // 
            // rdChoice
            // 
            this.rdChoice.AutoSize = true;
            this.rdChoice.Checked = true;
            this.rdChoice.Location = new System.Drawing.Point(14, 19);
            this.rdChoice.Name = "rdChoice";
            this.rdChoice.Size = new System.Drawing.Size(222, 17);
            this.rdChoice.TabIndex = 0;
            this.rdChoice.TabStop = true;
            this.rdChoice.Text = "Discrete choice (single response per task)";
            this.rdChoice.UseVisualStyleBackColor = true;
            this.rdChoice.CheckedChanged += new System.EventHandler(this.rdChoice_CheckedChanged);
            // 
            // browserResponseFile
            // 
            this.browserResponseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserResponseFile.BrowseButtonText = "Browse...";
            this.browserResponseFile.BrowseDialogTitle = "Select response file";
            this.browserResponseFile.DefaultFolder = "";
            this.browserResponseFile.ErrorColor = System.Drawing.Color.Red;
            this.browserResponseFile.FileFilter = "";
            this.browserResponseFile.FileMustExist = true;
            this.browserResponseFile.FileName = "";
            this.browserResponseFile.FileNotFoundText = "The file does not exist.";
            this.browserResponseFile.GlobalizationTag = "tagFileBrowser";
            this.browserResponseFile.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserResponseFile.Location = new System.Drawing.Point(0, 55);
            this.browserResponseFile.Name = "browserResponseFile";
            this.browserResponseFile.Size = new System.Drawing.Size(600, 20);
            this.browserResponseFile.TabIndex = 7;
            this.browserResponseFile.TextColor = System.Drawing.SystemColors.WindowText;
            // 
            // browserDesignFile
            // 
            this.browserDesignFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserDesignFile.BrowseButtonText = "Browse...";
            this.browserDesignFile.BrowseDialogTitle = "Select design file";
            this.browserDesignFile.DefaultFolder = "";
            this.browserDesignFile.ErrorColor = System.Drawing.Color.Red;
            this.browserDesignFile.FileFilter = "";
            this.browserDesignFile.FileMustExist = true;
            this.browserDesignFile.FileName = "";
            this.browserDesignFile.FileNotFoundText = "The file does not exist.";
            this.browserDesignFile.GlobalizationTag = "tagFileBrowser";
            this.browserDesignFile.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserDesignFile.Location = new System.Drawing.Point(0, 16);
            this.browserDesignFile.Name = "browserDesignFile";
            this.browserDesignFile.Size = new System.Drawing.Size(600, 20);
            this.browserDesignFile.TabIndex = 3;
            this.browserDesignFile.TextColor = System.Drawing.SystemColors.WindowText;
            // 
            // DualCSVFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupDataInfo);
            this.Controls.Add(this.browserResponseFile);
            this.Controls.Add(this.browserDesignFile);
            this.Controls.Add(this.lblDesignFile);
            this.Controls.Add(this.lblResponseFile);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DualCSVFileView";
            this.Size = new System.Drawing.Size(600, 200);
            this.groupDataInfo.ResumeLayout(false);
            this.groupResponseType.ResumeLayout(false);
            this.groupResponseType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion

        private System.Windows.Forms.Label lblDesignFile;
        private FileBrowser browserDesignFile;
        private GroupBox groupResponseType;
        private System.Windows.Forms.RadioButton rdConstantSum;
        private System.Windows.Forms.RadioButton rdChoice;
        private System.Windows.Forms.Label lblResponseFile;
        private FileBrowser browserResponseFile;
        private GroupPanel groupDataInfo;
        private System.Windows.Forms.CheckBox ckDualResponseNone;

    }
}
