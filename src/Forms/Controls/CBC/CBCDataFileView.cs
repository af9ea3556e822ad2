/*
 * Lets the user pick a choice-study data layout, the data and response files, and the response and
 * none options, and writes each choice into the ICBCData object given through DataInfo. Setting
 * DataInfo copies that object's values into the controls; the CheckedChanged and FileNameChanged
 * handlers write them back and show or hide the panels for the chosen layout. Size changes from a
 * layout switch or a resized panel are raised through HeightChanged as a pixel delta, so a parent
 * can reflow around the control. Every handler calls IDataInfo, so DataInfo must be set before the
 * user touches a control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using BRASATEC.Data.CBC;
using BRASATEC.Forms;
using BRASATEC.Application;

namespace BRASATEC.Forms.Controls.CBC
{
	public partial class CBCDataFileView : UserControl
	{

		public delegate void DataFileChangedHandler(CBCDataFileTypes enumType, string strDataFile, string strResponseFile);
		public delegate void FileOperationHandler(string strFile);

		/// <summary>
		/// Study settings this control reads and writes; null until DataInfo is set.
		/// </summary>
		private ICBCData IDataInfo;

		public CBCDataFileView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Copies the study's settings into the controls. Setting Checked fires the matching
		/// handlers, which write the same values back and redo the layout. This only happens when
		/// Checked actually changes, so a layout already selected is not recomputed.
		/// </summary>
		private void LoadInfo()
		{
			if (this.DesignMode)
				return;

			switch (IDataInfo.GetFileType())
			{
				case CBCDataFileTypes.LegacyCho:
					rdLegacyCho.Checked = true;
					break;

				case CBCDataFileTypes.SingleCSV:
					rdSingleCSV.Checked = true;
					break;

				case CBCDataFileTypes.DualCSV:
					rdDualCSV.Checked = true;
					break;
			}

			browserDataFile.FileName = IDataInfo.GetDataFile();
			browserResponseFile.FileName = IDataInfo.GetRespondentFile();

			// Response type is set before the none option, so the NotPresent case below reads an
			// up-to-date rdChoice. For example, PerConcept with NotPresent leaves the
			// dual-response box disabled.
			switch (IDataInfo.GetResponseType())
			{
				case ChoiceTaskResponseType.PerTask:
					rdChoice.Checked = true;
					break;
				
				default:
					rdConstantSum.Checked = true;
					break;
			}

			switch (IDataInfo.GetNoneOption())
			{
				case ChoiceTaskNoneOption.NotPresent:
					ckDualResponseNone.Enabled = rdChoice.Checked;
					ckDualResponseNone.Checked = false;
					rdNoNone.Checked = true;
					break;

				case ChoiceTaskNoneOption.Present:
					ckDualResponseNone.Enabled = false;
					ckDualResponseNone.Checked = false;
					rdNone.Checked = true;
					break;

				// Any other none value leaves both none radio buttons as they were and shows it
				// only as a ticked box, whose handler stores DualResponse.
				default:
					ckDualResponseNone.Enabled = true;
					ckDualResponseNone.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Opens or closes only the dual-file response panel, not the none panel.
		/// </summary>
		[DefaultValue(true)]
		public bool AdditionalInfoClosed
		{
			get { return groupResponseInfo.Closed; }
			set { groupResponseInfo.Closed = value; }
		}

		/// <summary>
		/// Write-only: assigning it reloads every control from the new object.
		/// </summary>
		public ICBCData DataInfo
		{
			set 
			{
				IDataInfo = value;
				LoadInfo();
			}
		}

		#region Events

		public event HeightChangedHandler HeightChanged;
		public event DataFileChangedHandler DataFileChanged;
		public event FileOperationHandler EditDataFile;
		public event FileOperationHandler EditResponseFile;
		public event FileOperationHandler SummaryDataFile;
		public event FileOperationHandler ExtractDemographics;

		#endregion
		
		
		private void rdLegacyCho_CheckedChanged(object sender, EventArgs e)
		{
			if (rdLegacyCho.Checked)
			{
				IDataInfo.SetFileType(CBCDataFileTypes.LegacyCho);
				lblDataFile.Visible = true;
				lblDataFile.Text = "Data file";
				browserDataFile.Visible = true;
				browserDataFile.FileFilter = IDataInfo.GetFileFilter(CBCDataFileTypes.LegacyCho);
				menuDataEdit.Enabled = browserDataFile.IsValid;
				menuDataSummary.Enabled = browserDataFile.IsValid;
				menuDataExtract.Enabled = browserDataFile.IsValid;
				groupNoneInfo.Visible = false;
				lblResponseFile.Visible = false;
				browserResponseFile.Visible = false;
				groupResponseInfo.Visible = false;
				// The old height is kept so listeners get only the change. At designer sizes the
				// data browser ends at 96+20=116, so the height becomes 117, and going from 270
				// reports -153.
				int iWas = this.Height;
				this.Height = browserDataFile.Bottom+1;
				if (HeightChanged != null)
					HeightChanged(this, this.Height-iWas);
			}
		}

		private void rdSingleCSV_CheckedChanged(object sender, EventArgs e)
		{
			if (rdSingleCSV.Checked)
			{
				IDataInfo.SetFileType(CBCDataFileTypes.SingleCSV);
				lblDataFile.Visible = true;
				lblDataFile.Text = "Data file";
				browserDataFile.Visible = true;
				browserDataFile.FileFilter = IDataInfo.GetFileFilter(CBCDataFileTypes.SingleCSV);
				menuDataEdit.Enabled = browserDataFile.IsValid;
				menuDataSummary.Enabled = false;
				menuDataExtract.Enabled = false;
				groupNoneInfo.Visible = true;
				lblResponseFile.Visible = false;
				browserResponseFile.Visible = false;
				groupResponseInfo.Visible = false;
				int iWas = this.Height;
				// With designer sizes the none panel ends at 122+93=215, giving 216.
				this.Height = groupNoneInfo.Bottom+1;
				if (HeightChanged != null)
					HeightChanged(this, this.Height-iWas);
			}
		}

		private void rdDualCSV_CheckedChanged(object sender, EventArgs e)
		{
			if (rdDualCSV.Checked)
			{
				IDataInfo.SetFileType(CBCDataFileTypes.DualCSV);
				lblDataFile.Visible = true;
				lblDataFile.Text = "Design file";
				browserDataFile.Visible = true;
				browserDataFile.FileFilter = IDataInfo.GetFileFilter(CBCDataFileTypes.DualCSV);
				menuDataEdit.Enabled = browserDataFile.IsValid;
				menuDataSummary.Enabled = false;
				menuDataExtract.Enabled = false;
				groupNoneInfo.Visible = false;
				lblResponseFile.Visible = true;
				browserResponseFile.Visible = true;
				browserResponseFile.FileFilter = IDataInfo.GetFileFilter(CBCDataFileTypes.DualCSV);
				menuResponseEdit.Enabled = browserResponseFile.IsValid;
				groupResponseInfo.Visible = true;
				int iWas = this.Height;
				// At designer sizes the response panel ends at 165+105=270, the control's full
				// designed height, with no extra pixel.
				this.Height = groupResponseInfo.Bottom;
				if (HeightChanged != null)
					HeightChanged(this, this.Height-iWas);
			}
		}

		/// <summary>
		/// Stores the new path first, so DataFileChanged reports it together with the file type and
		/// response file already held by the study.
		/// </summary>
		private void browserDataFile_FileNameChanged(string strFileName)
		{
			IDataInfo.SetDataFile(strFileName);
			if (DataFileChanged != null)
				DataFileChanged(IDataInfo.GetFileType(),  strFileName, IDataInfo.GetRespondentFile());
			menuDataEdit.Enabled = browserDataFile.IsValid;
			if (rdLegacyCho.Checked)
			{
				menuDataSummary.Enabled = browserDataFile.IsValid;
				menuDataExtract.Enabled = browserDataFile.IsValid;
			}

			// Under chip allocation the box stays disabled.
			if (rdDualCSV.Checked)
				ckDualResponseNone.Enabled = rdChoice.Checked && (IDataInfo.GetNoneOption() != ChoiceTaskNoneOption.Present);
		}

		/// <summary>
		/// Also runs when this button is cleared, so it writes NotPresent on both transitions;
		/// rdNone's handler writes Present.
		/// </summary>
		private void rdNoNone_CheckedChanged(object sender, EventArgs e)
		{
			IDataInfo.SetNoneOption(ChoiceTaskNoneOption.NotPresent);
		}

		private void rdNone_CheckedChanged(object sender, EventArgs e)
		{
			IDataInfo.SetNoneOption(ChoiceTaskNoneOption.Present);
		}

		private void browserResponseFile_FileNameChanged(string strFileName)
		{
			IDataInfo.SetRespondentFile(strFileName);
			menuResponseEdit.Enabled = browserResponseFile.IsValid;
		}

		/// <summary>
		/// The box stays usable only while the none option is not Present.
		/// </summary>
		private void rdChoice_CheckedChanged(object sender, EventArgs e)
		{
			IDataInfo.SetResponseType(ChoiceTaskResponseType.PerTask);
			ckDualResponseNone.Enabled = (IDataInfo.GetNoneOption() != ChoiceTaskNoneOption.Present);
		}

		private void rdConstantSum_CheckedChanged(object sender, EventArgs e)
		{
			IDataInfo.SetResponseType(ChoiceTaskResponseType.PerConcept);
			// Clearing the tick writes NotPresent to the study through its handler.
			ckDualResponseNone.Enabled = false;
			ckDualResponseNone.Checked = false;
		}

		/// <summary>
		/// Unticking stores NotPresent, so clearing the box while the none option is Present would
		/// overwrite Present.
		/// </summary>
		private void ckDualResponseNone_CheckedChanged(object sender, EventArgs e)
		{
			if (ckDualResponseNone.Checked)
				IDataInfo.SetNoneOption(ChoiceTaskNoneOption.DualResponse);
			else
				IDataInfo.SetNoneOption(ChoiceTaskNoneOption.NotPresent);
		}

		/// <summary>
		/// A resize of the response panel is passed on only while the dual layout shows it, so a
		/// hidden panel never moves the control.
		/// </summary>
		private void groupResponseInfo_HeightChanged(object sender, int iNumPixels)
		{
			if (rdDualCSV.Checked)
			{
				this.Height += iNumPixels;
				if (HeightChanged != null)
					HeightChanged(this, iNumPixels);
			}
		}

		/// <summary>
		/// Same as above for the none panel, which only the single-file CSV layout shows.
		/// </summary>
		private void groupNoneInfo_HeightChanged(object sender, int iNumPixels)
		{
			if (rdSingleCSV.Checked)
			{
				this.Height += iNumPixels;
				if (HeightChanged != null)
					HeightChanged(this, iNumPixels);
			}
		}

		private void menuDataBrowse_Click(object sender, EventArgs e)
		{
			browserDataFile.Browse();
		}

		/// <summary>
		/// Raises EditDataFile only for a non-empty path that exists on disk and only when
		/// something subscribes; otherwise the click does nothing.
		/// </summary>
		private void menuDataEdit_Click(object sender, EventArgs e)
		{
			string strFile = browserDataFile.FileName;
			if (strFile.Length > 0 && File.Exists(strFile) && EditDataFile != null)
				EditDataFile(strFile);
		}

		private void menuDataSummary_Click(object sender, EventArgs e)
		{
			string strFile = browserDataFile.FileName;
			if (strFile.Length > 0 && File.Exists(strFile) && SummaryDataFile != null)
				SummaryDataFile(strFile);
		}

		private void menuResponseBrowse_Click(object sender, EventArgs e)
		{
			browserResponseFile.Browse();
		}

		/// <summary>
		/// Uses the same checks as the data-file commands, on the response path.
		/// </summary>
		private void menuResponseEdit_Click(object sender, EventArgs e)
		{
			string strFile = browserResponseFile.FileName;
			if (strFile.Length > 0 && File.Exists(strFile) && EditResponseFile != null)
				EditResponseFile(strFile);
		}

		private void menuDataExtract_Click(object sender, EventArgs e)
		{
			string strFile = browserDataFile.FileName;
			if (strFile.Length > 0 && File.Exists(strFile) && ExtractDemographics != null)
				ExtractDemographics(strFile);
		}
	}
}
