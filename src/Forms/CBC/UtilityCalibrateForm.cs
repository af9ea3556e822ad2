using System;
using Dna = BRASATEC.Application;
using BRASATEC.Forms.Controls;

namespace BRASATEC.Forms.CBC
{
	public class UtilityCalibrateForm : System.Windows.Forms.Form, Dna.IProgressMeter
	{
		public delegate void TextReportHandler(string strReport);
		protected bool bCanceled;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDesc2;
		private System.Windows.Forms.Label lblDesc1;
		private BRASATEC.Forms.Controls.GroupPanel groupUtilities;
		private BRASATEC.Forms.Controls.FileBrowser browserHbu;
		private BRASATEC.Forms.Controls.GroupPanel groupCalibrations;
		private BRASATEC.Forms.Controls.NumberSetting numMax;
		private BRASATEC.Forms.Controls.NumberSetting numMin;
		private BRASATEC.Forms.Controls.FileBrowser browserCal;
		private System.Windows.Forms.StatusStrip status;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgress;
		private System.Windows.Forms.ToolStripStatusLabel toolStripLabelCancel;
		private System.Windows.Forms.ToolStripStatusLabel toolStripLabelBegin;

		public event TextReportHandler ReportToUser;
		public event EventHandler OnlineHelpRequested;

		public string DefaultFolder
		{
			set
			{
				browserHbu.DefaultFolder = value;
				browserCal.DefaultFolder = value;
			}
		}

		protected bool bCancelEnabled = true;


		public UtilityCalibrateForm()
		{
			InitializeComponent();

			browserHbu.FileFilter = BRASATEC.Data.Legacy.LegacyUtilityFile.FileFilter;
			browserCal.FileFilter = BRASATEC.Data.Legacy.LegacyCalibFile.FileFilter;
		}

		private void browserHbu_FileNameChanged(string strFileName)
		{
			// Set an appropriate output name
			if (string.IsNullOrEmpty(browserCal.FileName) && !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid)
			{
				browserCal.FileName = System.IO.Path.ChangeExtension(browserHbu.FileName, BRASATEC.Data.Legacy.LegacyCalibFile.FileExtension);
			}
			toolStripLabelBegin.Enabled = !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid && !string.IsNullOrEmpty(browserCal.FileName) && browserCal.IsValid;
		}

		private void browserCal_FileNameChanged(string strFileName)
		{
			toolStripLabelBegin.Enabled = !string.IsNullOrEmpty(browserHbu.FileName) && browserHbu.IsValid && !string.IsNullOrEmpty(browserCal.FileName) && browserCal.IsValid;
		}

		private void toolStripLabelBegin_Click(object sender, System.EventArgs e)
		{
			string strResults = string.Empty;

			try
			{
				string strHbu = browserHbu.FileName.ToLower();
				string strHbuOut = strHbu.Replace(".hbu", "_calib.hbu");
				string strCal = browserCal.FileName.ToLower();

				// Make sure the user can't monkey with the input names
				browserHbu.Enabled = false;
				browserCal.Enabled = false;
				bCanceled = false;

				BRASATEC.Data.CBC.CBCUtilityCalibrate calibrator = new BRASATEC.Data.CBC.CBCUtilityCalibrate();

				if (!calibrator.Calibrate(strCal, strHbu, strHbuOut, numMin.Value, numMax.Value, true, this, ref strResults))
				{
					throw new System.Exception(strResults);
				}
				strResults = string.Format("The file '{0}' has been written successfully.", strHbuOut);
			}
			catch(System.Exception ex)
			{
				strResults = string.Format("The following error occurred: {0}", ex.Message);
			}
			finally
			{
				if (ReportToUser != null)
				{
					ReportToUser(strResults);
				}
				this.Close();
			}
		}

		private void toolStripLabelCancel_Click(object sender, System.EventArgs e)
		{
			bCanceled = true;
		}

		private void UtilityCalibrateForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				if (OnlineHelpRequested != null)
				{
					OnlineHelpRequested(this, System.EventArgs.Empty);
				}
				e.Handled = true;
			}
		}

		#region IProgressMeter Members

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
			toolStripProgress.Style = bEnable ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Marquee;
		}

		public bool EnableCancel(bool bEnable)
		{
			bool bOldCancel = bCancelEnabled;

			bCancelEnabled = bEnable;

			if (toolStripProgress.Visible)
			{
				toolStripLabelCancel.Visible = bCancelEnabled;
			}

			return bOldCancel;
		}

		public void SetParameters(int iMin, int iMax)
		{
			SetParameters(iMin, iMax, 1);
		}

		public void SetParameters(int iMin, int iMax, int iIncrement)
		{
			toolStripProgress.Minimum = iMin;
			toolStripProgress.Maximum = iMax;
			toolStripProgress.Step = iIncrement;
		}

		public void SetPosition(int iPosition)
		{
			SetPosition(iPosition, string.Empty);
		}

		public void SetPosition(int iPosition, string strMsg)
		{
			toolStripProgress.Value = iPosition;
			System.Windows.Forms.Application.DoEvents();
		}

		public void IncrementPosition()
		{
			IncrementPosition(string.Empty);
		}

		public void IncrementPosition(string strMsg)
		{
			toolStripProgress.PerformStep();
			System.Windows.Forms.Application.DoEvents();
		}

		public bool CheckForCancel()
		{
			System.Windows.Forms.Application.DoEvents();
			return bCanceled;
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDesc1 = new System.Windows.Forms.Label();
			this.groupUtilities = new BRASATEC.Forms.Controls.GroupPanel();
			this.browserHbu = new BRASATEC.Forms.Controls.FileBrowser();
			this.lblDesc2 = new System.Windows.Forms.Label();
			this.groupCalibrations = new BRASATEC.Forms.Controls.GroupPanel();
			this.numMax = new BRASATEC.Forms.Controls.NumberSetting();
			this.numMin = new BRASATEC.Forms.Controls.NumberSetting();
			this.browserCal = new BRASATEC.Forms.Controls.FileBrowser();
			this.status = new System.Windows.Forms.StatusStrip();
			this.toolStripProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripLabelCancel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripLabelBegin = new System.Windows.Forms.ToolStripStatusLabel();
			this.groupUtilities.SuspendLayout();
			this.groupCalibrations.SuspendLayout();
			this.status.SuspendLayout();
			this.SuspendLayout();
			//
			// lblDesc1
			//
			this.lblDesc1.Location = new System.Drawing.Point(12, 9);
			this.lblDesc1.Name = "lblDesc1";
			this.lblDesc1.Size = new System.Drawing.Size(570, 31);
			this.lblDesc1.TabIndex = 1;
			this.lblDesc1.Text = "Calibration concepts (in a .cal file) can be used to scale each respondent\'s part" +
				"-worths for use with the Purchase Likelihood option of Valletec Software conjoi" +
				"nt simulators.";
			//
			// groupUtilities
			//
			this.groupUtilities.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupUtilities.BackColor = System.Drawing.SystemColors.Window;
			this.groupUtilities.Controls.Add(this.browserHbu);
			this.groupUtilities.EndColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupUtilities.Location = new System.Drawing.Point(12, 74);
			this.groupUtilities.Name = "groupUtilities";
			this.groupUtilities.ShowClose = false;
			this.groupUtilities.Size = new System.Drawing.Size(570, 50);
			this.groupUtilities.StartColor = System.Drawing.SystemColors.Control;
			this.groupUtilities.TabIndex = 2;
			this.groupUtilities.TabStop = false;
			this.groupUtilities.Text = "Part Worth File";
			//
			// browserHbu
			//
			this.browserHbu.BrowseButtonText = "Browse...";
			this.browserHbu.BrowseDialogTitle = "Select the part worth file";
			this.browserHbu.DefaultFolder = "";
			this.browserHbu.ErrorColor = System.Drawing.Color.Red;
			this.browserHbu.FileFilter = "HBU Files (*.hbu)|*.hbu";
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
			// lblDesc2
			//
			this.lblDesc2.Location = new System.Drawing.Point(12, 40);
			this.lblDesc2.Name = "lblDesc2";
			this.lblDesc2.Size = new System.Drawing.Size(570, 31);
			this.lblDesc2.TabIndex = 1;
			this.lblDesc2.Text = "The output file will be appended with \'_calib\'.  For example, if the part worths" +
				" file were named \'project.hbu\', the output file would be named \'project_calib.h" +
				"bu\'.";
			//
			// groupCalibrations
			//
			this.groupCalibrations.BackColor = System.Drawing.SystemColors.Window;
			this.groupCalibrations.Controls.Add(this.numMax);
			this.groupCalibrations.Controls.Add(this.numMin);
			this.groupCalibrations.Controls.Add(this.browserCal);
			this.groupCalibrations.EndColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupCalibrations.Location = new System.Drawing.Point(12, 130);
			this.groupCalibrations.Name = "groupCalibrations";
			this.groupCalibrations.ShowClose = false;
			this.groupCalibrations.Size = new System.Drawing.Size(570, 81);
			this.groupCalibrations.StartColor = System.Drawing.SystemColors.Control;
			this.groupCalibrations.TabIndex = 3;
			this.groupCalibrations.TabStop = false;
			this.groupCalibrations.Text = "Calibration File";
			//
			// numMax
			//
			this.numMax.AllowDecimal = true;
			this.numMax.AllowNegative = true;
			this.numMax.Default = 100;
			this.numMax.ErrorColor = System.Drawing.Color.Red;
			this.numMax.GlobalizationTag = "tagNumberSetting";
			this.numMax.Location = new System.Drawing.Point(181, 49);
			this.numMax.Max = 10000;
			this.numMax.Min = -10000;
			this.numMax.Name = "numMax";
			this.numMax.NumberFieldAlign = BRASATEC.Forms.Controls.NumberSetting.NumberFieldAlignment.Left;
			this.numMax.NumberFieldWidth = 50;
			this.numMax.OutOfRangeText = "This value must be between {0} and {1}.";
			this.numMax.Size = new System.Drawing.Size(94, 20);
			this.numMax.TabIndex = 2;
			this.numMax.Text = "Max";
			this.numMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.numMax.TextColor = System.Drawing.SystemColors.ControlText;
			this.numMax.Value = 100;
			//
			// numMin
			//
			this.numMin.AllowDecimal = true;
			this.numMin.AllowNegative = true;
			this.numMin.Default = 0;
			this.numMin.ErrorColor = System.Drawing.Color.Red;
			this.numMin.GlobalizationTag = "tagNumberSetting";
			this.numMin.Location = new System.Drawing.Point(3, 49);
			this.numMin.Max = 10000;
			this.numMin.Min = -10000;
			this.numMin.Name = "numMin";
			this.numMin.NumberFieldAlign = BRASATEC.Forms.Controls.NumberSetting.NumberFieldAlignment.Left;
			this.numMin.NumberFieldWidth = 50;
			this.numMin.OutOfRangeText = "This value must be between {0} and {1}.";
			this.numMin.Size = new System.Drawing.Size(172, 20);
			this.numMin.TabIndex = 1;
			this.numMin.Text = "Response scale: Min";
			this.numMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.numMin.TextColor = System.Drawing.SystemColors.ControlText;
			this.numMin.Value = 0;
			//
			// browserCal
			//
			this.browserCal.BrowseButtonText = "Browse...";
			this.browserCal.BrowseDialogTitle = "Select the calibration file";
			this.browserCal.DefaultFolder = "";
			this.browserCal.ErrorColor = System.Drawing.Color.Red;
			this.browserCal.FileFilter = "CAL Files (*.cal)|*.cal";
			this.browserCal.FileMustExist = true;
			this.browserCal.FileName = "";
			this.browserCal.FileNotFoundText = "The file does not exist.";
			this.browserCal.GlobalizationTag = "tagFileBrowser";
			this.browserCal.InvalidExtensionText = "The file does not have a correct extension.";
			this.browserCal.Location = new System.Drawing.Point(3, 23);
			this.browserCal.Name = "browserCal";
			this.browserCal.Size = new System.Drawing.Size(564, 20);
			this.browserCal.TabIndex = 0;
			this.browserCal.TextColor = System.Drawing.SystemColors.WindowText;
			this.browserCal.FileNameChanged += new BRASATEC.Application.FileNameChangedHandler(this.browserCal_FileNameChanged);
			//
			// status
			//
			this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripProgress,
			this.toolStripLabelCancel,
			this.toolStripLabelBegin});
			this.status.Location = new System.Drawing.Point(0, 224);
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
			this.toolStripLabelCancel.Size = new System.Drawing.Size(98, 17);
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
			this.toolStripLabelBegin.Size = new System.Drawing.Size(98, 17);
			this.toolStripLabelBegin.Spring = true;
			this.toolStripLabelBegin.Text = "Begin";
			this.toolStripLabelBegin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolStripLabelBegin.Click += new System.EventHandler(this.toolStripLabelBegin_Click);
			//
			// UtilityCalibrateForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(594, 246);
			this.Controls.Add(this.status);
			this.Controls.Add(this.lblDesc2);
			this.Controls.Add(this.groupCalibrations);
			this.Controls.Add(this.groupUtilities);
			this.Controls.Add(this.lblDesc1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "UtilityCalibrateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calibrate Part Worths";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UtilityCalibrateForm_KeyUp);
			this.groupUtilities.ResumeLayout(false);
			this.groupCalibrations.ResumeLayout(false);
			this.status.ResumeLayout(false);
			this.status.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
