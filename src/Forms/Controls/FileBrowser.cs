using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BRASATEC.Application;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A file name box with a Browse button. Typing, Browse and the FileName setter all raise
	/// FileNameChanged. A name that is not valid (see IsValid) is drawn in ErrorColor, with the
	/// reason as its tooltip. With ShowContextMenuSplit, the Browse button gets an arrow that drops
	/// the control's ContextMenuStrip.
	/// </summary>
	public class FileBrowser : UserControl
	{
		#region Member Variables

		private IContainer components = null;
		private TextBox txtFileName;
		private DropDownButton btnBrowse;
		private ToolTip toolTip;

		private string strFileFilter = string.Empty;
		private bool bFileMustExist = true;
		private Color colorError = Color.Red;
		private Color colorText = SystemColors.WindowText;
		private string strFileNotFoundText = "The file does not exist.";
		private string strInvalidExtensionText = "The file does not have a correct extension.";
		private string strInvalidCharactersText = "The filename has invalid characters.";

		#endregion

		#region Events

		public event FileNameChangedHandler FileNameChanged;

		#endregion

		#region Constructor and Dispose

		public FileBrowser()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.btnBrowse = new BRASATEC.Forms.Controls.DropDownButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// txtFileName
			// 
			this.txtFileName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtFileName.Location = new System.Drawing.Point(0, 0);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(325, 20);
			this.txtFileName.TabIndex = 0;
			this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnBrowse.Location = new System.Drawing.Point(325, 0);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 20);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// FileBrowser
			// 
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.btnBrowse);
			this.Name = "FileBrowser";
			this.Size = new System.Drawing.Size(400, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return txtFileName.Text; }
			set { txtFileName.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// True when the name is not empty, has no invalid characters, matches one of the
		/// FileFilter patterns (any name, when there is no filter) and, with FileMustExist, names
		/// an existing file.
		/// </summary>
		[Browsable(false)]
		public bool IsValid
		{
			get
			{
				string strReason;
				return CheckFileName(out strReason);
			}
		}

		/// <summary>
		/// An open-file dialog filter, such as "CSV Files (*.csv)|*.csv"; the patterns also decide
		/// which extensions are valid.
		/// </summary>
		public string FileFilter
		{
			get { return strFileFilter; }
			set
			{
				strFileFilter = value ?? string.Empty;
				ShowValidity();
			}
		}

		public bool FileMustExist
		{
			get { return bFileMustExist; }
			set
			{
				bFileMustExist = value;
				ShowValidity();
			}
		}

		public string BrowseButtonText
		{
			get { return btnBrowse.Text; }
			set { btnBrowse.Text = value; }
		}

		public string BrowseDialogTitle { get; set; } = string.Empty;

		public string DefaultFolder { get; set; } = string.Empty;

		public Color ErrorColor
		{
			get { return colorError; }
			set
			{
				colorError = value;
				ShowValidity();
			}
		}

		public Color TextColor
		{
			get { return colorText; }
			set
			{
				colorText = value;
				ShowValidity();
			}
		}

		public string FileNotFoundText
		{
			get { return strFileNotFoundText; }
			set
			{
				strFileNotFoundText = value;
				ShowValidity();
			}
		}

		public string InvalidExtensionText
		{
			get { return strInvalidExtensionText; }
			set
			{
				strInvalidExtensionText = value;
				ShowValidity();
			}
		}

		public string InvalidCharactersText
		{
			get { return strInvalidCharactersText; }
			set
			{
				strInvalidCharactersText = value;
				ShowValidity();
			}
		}

		/// <summary>
		/// Shows an arrow on the Browse button that drops the control's ContextMenuStrip.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowContextMenuSplit
		{
			get { return btnBrowse.ShowSplit; }
			set { btnBrowse.ShowSplit = value; }
		}

		public string GlobalizationTag { get; set; } = string.Empty;

		#endregion

		#region Methods

		/// <summary>
		/// Lets the user pick a file with an open-file dialog; a file chosen becomes the FileName.
		/// </summary>
		public void Browse()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = strFileFilter;
				dlg.Title = BrowseDialogTitle;
				dlg.InitialDirectory = DefaultFolder;
				dlg.CheckFileExists = bFileMustExist;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					FileName = dlg.FileName;
			}
		}

		/// <summary>
		/// Checks the name in the order the reasons are reported; an empty name is invalid with
		/// no reason to show.
		/// </summary>
		private bool CheckFileName(out string strReason)
		{
			strReason = string.Empty;
			string strFile = txtFileName.Text;
			if (strFile.Length == 0)
				return false;

			if (strFile.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.GetFileName(strFile).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				strReason = strInvalidCharactersText;
			else if (!MatchesFilter(Path.GetFileName(strFile)))
				strReason = strInvalidExtensionText;
			else if (bFileMustExist && !File.Exists(strFile))
				strReason = strFileNotFoundText;
			else
				return true;
			return false;
		}

		/// <summary>
		/// The patterns are the odd parts of the filter ("Text|*.a;*.b|Text|*.c"), matched without
		/// regard to case. No filter accepts any name.
		/// </summary>
		private bool MatchesFilter(string strName)
		{
			string[] astrParts = strFileFilter.Split('|');
			if (astrParts.Length < 2)
				return true;

			for (int i = 1; i < astrParts.Length; i += 2)
			{
				foreach (string strPattern in astrParts[i].Split(';'))
				{
					string strRegex = "^" + Regex.Escape(strPattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
					if (Regex.IsMatch(strName, strRegex, RegexOptions.IgnoreCase))
						return true;
				}
			}
			return false;
		}

		private void ShowValidity()
		{
			string strReason;
			bool bValid = CheckFileName(out strReason);
			txtFileName.ForeColor = (bValid || txtFileName.Text.Length == 0) ? colorText : colorError;
			toolTip.SetToolTip(txtFileName, strReason);
		}

		#endregion

		#region Event Handlers

		private void txtFileName_TextChanged(object sender, EventArgs e)
		{
			ShowValidity();
			if (FileNameChanged != null)
				FileNameChanged(txtFileName.Text);
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			Browse();
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			btnBrowse.ContextMenuStrip = ContextMenuStrip;
		}

		#endregion
	}
}
