/*
 * Lets the user pick a legacy CHO data file, choose which additional files to import, and decide
 * whether imported files get a .bak extension. Most public members forward to child controls. The
 * data file name, default folder, validity and name-change event come from the FileBrowser.
 * MouseClick is attached to every child, so a click anywhere in the control reaches subscribers.
 * ImportFiles maps each additional file to an item in the checked list, where the indeterminate
 * state marks a required file that the ItemCheck handler keeps from being toggled.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.CBC;
using BRASATEC.Forms.CBC;

namespace BRASATEC.Forms.Controls.CBC
{
	public class LegacyChoFileView : UserControl
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private Label lblDataFile;
		private FileBrowser browserDataFile;
		private Label lblSuppFileDesc;
		private CheckedListBox checkedListBoxFiles;
		private CheckBox ckBackup;
		private GroupPanel groupAdditionalFiles;

		#endregion Fields

		#region Events

		/// <summary>
		/// Occurs when the data file name changes.
		/// </summary>
		public event FileNameChangedHandler FileNameChanged
		{
			add { browserDataFile.FileNameChanged += value; }
			remove { browserDataFile.FileNameChanged -= value; }
		}

		/// <summary>
		/// Occurs when the control or any of its child controls is clicked.
		/// </summary>
		public new event MouseEventHandler MouseClick
		{
			// The handler is attached to the control and to each child, so a click raises it from
			// whichever control was hit.
			add
			{
				base.MouseClick += value;
				lblDataFile.MouseClick += value;
				browserDataFile.MouseClick += value;
				groupAdditionalFiles.MouseClick += value;
				lblSuppFileDesc.MouseClick += value;
				checkedListBoxFiles.MouseClick += value;
				ckBackup.MouseClick += value;
			}
			remove
			{
				base.MouseClick -= value;
				lblDataFile.MouseClick -= value;
				browserDataFile.MouseClick -= value;
				groupAdditionalFiles.MouseClick -= value;
				lblSuppFileDesc.MouseClick -= value;
				checkedListBoxFiles.MouseClick -= value;
				ckBackup.MouseClick -= value;
			}
		}

		#endregion Events

		#region Methods

		public LegacyChoFileView()
		{
			InitializeComponent();
			// Set after InitializeComponent, which first assigns an empty filter.
			browserDataFile.FileFilter = LegacyChoFile.FileFilter;
		}

		/// <summary>
		/// Indeterminate marks a required file. Setting NewValue back to Indeterminate cancels the
		/// toggle that CheckOnClick would apply, so the user cannot deselect it.
		/// </summary>
		private void checkedListBoxFiles_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.CurrentValue == CheckState.Indeterminate)
			{
				e.NewValue = CheckState.Indeterminate;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegacyChoFileView));
			this.lblDataFile = new Label();
			this.browserDataFile = new FileBrowser();
			this.lblSuppFileDesc = new Label();
			this.checkedListBoxFiles = new CheckedListBox();
			this.ckBackup = new CheckBox();
			this.groupAdditionalFiles = new GroupPanel();
			this.groupAdditionalFiles.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDataFile
			// 
			this.lblDataFile.AutoSize = true;
			this.lblDataFile.Location = new Point(-3, 0);
			this.lblDataFile.Name = "lblDataFile";
			this.lblDataFile.Size = new Size(46, 13);
			this.lblDataFile.TabIndex = 0;
			this.lblDataFile.Text = "Data file";
			// 
			// browserDataFile
			// 
			this.browserDataFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.browserDataFile.BrowseButtonText = "Browse...";
			this.browserDataFile.BrowseDialogTitle = "Select data file";
			this.browserDataFile.DefaultFolder = "";
			this.browserDataFile.ErrorColor = Color.Red;
			this.browserDataFile.FileFilter = "";
			this.browserDataFile.FileMustExist = true;
			this.browserDataFile.FileName = "";
			this.browserDataFile.FileNotFoundText = "The file does not exist.";
			this.browserDataFile.GlobalizationTag = "tagFileBrowser";
			this.browserDataFile.InvalidExtensionText = "The file does not have a correct extension.";
			this.browserDataFile.Location = new Point(0, 16);
			this.browserDataFile.Name = "browserDataFile";
			this.browserDataFile.Size = new Size(600, 20);
			this.browserDataFile.TabIndex = 1;
			this.browserDataFile.TextColor = SystemColors.WindowText;
			// 
			// lblSuppFileDesc
			// 
			this.lblSuppFileDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblSuppFileDesc.Location = new Point(3, 23);
			this.lblSuppFileDesc.Name = "lblSuppFileDesc";
			this.lblSuppFileDesc.Size = new Size(594, 37);
			this.lblSuppFileDesc.TabIndex = 0;
			this.lblSuppFileDesc.Text = resources.GetString("lblSuppFileDesc.Text");
			// 
			// checkedListBoxFiles
			// 
			this.checkedListBoxFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.checkedListBoxFiles.CheckOnClick = true;
			this.checkedListBoxFiles.IntegralHeight = false;
			this.checkedListBoxFiles.Location = new Point(3, 63);
			this.checkedListBoxFiles.Name = "checkedListBoxFiles";
			this.checkedListBoxFiles.ScrollAlwaysVisible = true;
			this.checkedListBoxFiles.Size = new Size(594, 120);
			this.checkedListBoxFiles.Sorted = true;
			this.checkedListBoxFiles.TabIndex = 1;
			this.checkedListBoxFiles.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxFiles_ItemCheck);
			// 
			// ckBackup
			// 
			this.ckBackup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.ckBackup.Location = new Point(6, 189);
			this.ckBackup.Name = "ckBackup";
			this.ckBackup.Size = new Size(214, 16);
			this.ckBackup.TabIndex = 2;
			this.ckBackup.Text = "Add .bak extension to imported files";
			// 
			// groupAdditionalFiles
			// 
			this.groupAdditionalFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupAdditionalFiles.BackColor = SystemColors.Window;
			this.groupAdditionalFiles.Controls.Add(this.lblSuppFileDesc);
			this.groupAdditionalFiles.Controls.Add(this.checkedListBoxFiles);
			this.groupAdditionalFiles.Controls.Add(this.ckBackup);
			this.groupAdditionalFiles.EndColor = SystemColors.ControlLightLight;
			this.groupAdditionalFiles.Location = new Point(0, 42);
			this.groupAdditionalFiles.Name = "groupAdditionalFiles";
			this.groupAdditionalFiles.Padding = new Padding(0, 10, 0, 0);
			this.groupAdditionalFiles.ShowClose = false;
			this.groupAdditionalFiles.Size = new Size(600, 208);
			this.groupAdditionalFiles.StartColor = SystemColors.Control;
			this.groupAdditionalFiles.TabIndex = 3;
			this.groupAdditionalFiles.TabStop = false;
			this.groupAdditionalFiles.Text = "Additional Files";
			// 
			// LegacyChoFileView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupAdditionalFiles);
			this.Controls.Add(this.browserDataFile);
			this.Controls.Add(this.lblDataFile);
			this.Margin = new Padding(0);
			this.Name = "LegacyChoFileView";
			this.Size = new Size(600, 250);
			this.groupAdditionalFiles.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets or sets the data or meta file.
		/// </summary>
		public string DataFile
		{
			get { return browserDataFile.FileName; }
			set { browserDataFile.FileName = value; }
		}

		/// <summary>
		/// Gets or sets the default folder.
		/// </summary>
		/// <value>The default folder.</value>
		/// <returns>The default folder.</returns>
		public string DefaultFolder
		{
			get { return browserDataFile.DefaultFolder; }
			set { browserDataFile.DefaultFolder = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public LegacyChoAdditionalImportFileInfo[] ImportFiles
		{
			get
			{
				// Builds one info per list item in list order, which is sorted. For example, a
				// checked item gives required false and selected true, an indeterminate item gives
				// both true, and an unchecked item gives both false.
				LegacyChoAdditionalImportFileInfo[] items = new LegacyChoAdditionalImportFileInfo[checkedListBoxFiles.Items.Count];

				for (int i = 0; i < checkedListBoxFiles.Items.Count; ++i)
				{
					string fileName = checkedListBoxFiles.Items[i] as string;
					bool required = checkedListBoxFiles.GetItemCheckState(i) == CheckState.Indeterminate;
					bool selected = required ||
							checkedListBoxFiles.GetItemCheckState(i) == CheckState.Checked;
					items[i] = new LegacyChoAdditionalImportFileInfo(fileName, required, selected);
				}

				return items;
			}
			set
			{
				// Appends to the list without clearing it first. Required takes precedence over
				// Selected.
				foreach (LegacyChoAdditionalImportFileInfo item in value)
				{
					CheckState state = CheckState.Unchecked;

					if (item.Required)
					{
						state = CheckState.Indeterminate;
					}
					else if (item.Selected)
					{
						state = CheckState.Checked;
					}

					checkedListBoxFiles.Items.Add(item.FileName, state);
				}
			}
		}

		public bool RenameImportFiles
		{
			// Mirrors the .bak checkbox.
			get { return ckBackup.Checked; }
			set { ckBackup.Checked = value; }
		}

		/// <summary>
		/// Checks if the file is a valid Legacy CHO data file.
		/// Calls the browsers check for validation.
		/// </summary>
		/// <value>True if the file is valid, false otherwise.</value>
		public bool IsValidDataFile
		{
			get { return browserDataFile.IsValid; }
		}

		#endregion Properties
	}
}
