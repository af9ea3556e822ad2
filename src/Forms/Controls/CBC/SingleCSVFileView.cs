/*
 * A panel where the user picks one CSV data file and says whether a none option is present. File
 * name, default folder, validity and the file-name-changed event all pass straight through to the
 * embedded FileBrowser. The none option is read from and written to two radio buttons. The
 * constructor must create the child controls before setting the CSV file filter.
 */
using System;
using System.Windows.Forms;
using BRASATEC.Application;
using BRASATEC.Data.CBC;
using BRASATEC.Data.IO;
using BRASATEC.Forms.Controls;


namespace BRASATEC.Forms.Controls.CBC
{
    /// <summary>
    /// A user control for choice tasks that use a single CSV file
    /// </summary>
    public class SingleCSVFileView : UserControl
    {
        #region Required designer variable

        /// <summary>
        /// Stays null unless designer components are added, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Label lblDataFile;
        private FileBrowser browserDataFile;
        private GroupPanel groupDataInfo;
        private GroupBox groupNoneType;
        private RadioButton rdNone;
        private RadioButton rdNoNone;

        #endregion


        #region Clean up any resources being used

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDataFile = new System.Windows.Forms.Label();
            this.browserDataFile = new BRASATEC.Forms.Controls.FileBrowser();
            this.groupDataInfo = new BRASATEC.Forms.Controls.GroupPanel();
            this.groupNoneType = new BRASATEC.Forms.Controls.GroupBox();
            this.rdNone = new System.Windows.Forms.RadioButton();
            this.rdNoNone = new System.Windows.Forms.RadioButton();
            this.groupDataInfo.SuspendLayout();
            this.groupNoneType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Location = new System.Drawing.Point(-3, 0);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new System.Drawing.Size(46, 13);
            this.lblDataFile.TabIndex = 2;
            this.lblDataFile.Text = "Data file";
            // 
            // browserDataFile
            // 
            this.browserDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserDataFile.BrowseButtonText = "Browse...";
            this.browserDataFile.BrowseDialogTitle = "Select data file";
            this.browserDataFile.DefaultFolder = "";
            this.browserDataFile.ErrorColor = System.Drawing.Color.Red;
            this.browserDataFile.FileFilter = "";
            this.browserDataFile.FileMustExist = true;
            this.browserDataFile.FileName = "";
            this.browserDataFile.FileNotFoundText = "The file does not exist.";
            this.browserDataFile.GlobalizationTag = "tagFileBrowser";
            this.browserDataFile.InvalidCharactersText = "The filename has invalid characters (.";
            this.browserDataFile.InvalidExtensionText = "The file does not have a correct extension.";
            this.browserDataFile.Location = new System.Drawing.Point(0, 16);
            this.browserDataFile.Name = "browserDataFile";
            this.browserDataFile.Size = new System.Drawing.Size(600, 20);
            this.browserDataFile.TabIndex = 3;
            this.browserDataFile.TextColor = System.Drawing.SystemColors.WindowText;
            // 
            // groupDataInfo
            // 
            this.groupDataInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDataInfo.BackColor = System.Drawing.SystemColors.Window;
            this.groupDataInfo.Controls.Add(this.groupNoneType);
            this.groupDataInfo.EndColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupDataInfo.Location = new System.Drawing.Point(0, 42);
            this.groupDataInfo.Name = "groupDataInfo";
            this.groupDataInfo.ShowClose = false;
            this.groupDataInfo.Size = new System.Drawing.Size(600, 93);
            this.groupDataInfo.StartColor = System.Drawing.SystemColors.Control;
            this.groupDataInfo.TabIndex = 9;
            this.groupDataInfo.TabStop = false;
            this.groupDataInfo.Text = "Additional data information";
            // 
            // groupNoneType
            // 
            this.groupNoneType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupNoneType.Controls.Add(this.rdNone);
            this.groupNoneType.Controls.Add(this.rdNoNone);
            this.groupNoneType.DrawBox = false;
            this.groupNoneType.Location = new System.Drawing.Point(3, 23);
            this.groupNoneType.Name = "groupNoneType";
            this.groupNoneType.Size = new System.Drawing.Size(322, 70);
            this.groupNoneType.TabIndex = 5;
            this.groupNoneType.TabStop = false;
            this.groupNoneType.Text = "None Option";
            // 
            // rdNone
            // 
            this.rdNone.AutoSize = true;
            this.rdNone.Location = new System.Drawing.Point(14, 42);
            this.rdNone.Name = "rdNone";
            this.rdNone.Size = new System.Drawing.Size(131, 17);
            this.rdNone.TabIndex = 1;
            this.rdNone.Text = "None option is present";
            this.rdNone.UseVisualStyleBackColor = true;
            // 
            // rdNoNone
            // 
            this.rdNoNone.AutoSize = true;
            this.rdNoNone.Checked = true;
            this.rdNoNone.Location = new System.Drawing.Point(14, 19);
            this.rdNoNone.Name = "rdNoNone";
            this.rdNoNone.Size = new System.Drawing.Size(136, 17);
            this.rdNoNone.TabIndex = 0;
            this.rdNoNone.TabStop = true;
            this.rdNoNone.Text = "No none option present";
            this.rdNoNone.UseVisualStyleBackColor = true;
            // 
            // SingleCSVFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupDataInfo);
            this.Controls.Add(this.browserDataFile);
            this.Controls.Add(this.lblDataFile);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SingleCSVFileView";
            this.Size = new System.Drawing.Size(600, 135);
            this.groupDataInfo.ResumeLayout(false);
            this.groupNoneType.ResumeLayout(false);
            this.groupNoneType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #region Event FileNameChanged

        /// <summary>
        /// Handlers are attached directly to the browser's event, so this view never raises it
        /// itself.
        /// </summary>
        public event FileNameChangedHandler FileNameChanged
        {
            add { browserDataFile.FileNameChanged += value; }
            remove { browserDataFile.FileNameChanged -= value; }
        }

        #endregion

        #region Event MouseClick

        /// <summary>
        /// Occurs when the user clicks an object with the mouse.
        /// </summary>
        new public event MouseEventHandler MouseClick
        {
            // The handler is attached to the panel, the label and the browser, so a click on any
            // of them reaches it. Clicks inside the none-option group do not raise it.
            add
            {
                base.MouseClick += value;
                lblDataFile.MouseClick += value;
                browserDataFile.MouseClick += value;
            }
            // Removal must mirror add on all three controls, or the handler stays attached to a
            // child.
            remove
            {
                base.MouseClick -= value;
                lblDataFile.MouseClick -= value;
                browserDataFile.MouseClick -= value;
            }
        }

        #endregion

        #region Public interfaces

        #region DataFile

        public string DataFile
        {
            // Starts as an empty string, because the designer sets FileName to "".
            get { return browserDataFile.FileName; }
            set { browserDataFile.FileName = value; }
        }

        #endregion

        #region DefaultFolder

        public string DefaultFolder
        {
            get { return browserDataFile.DefaultFolder; }
            set { browserDataFile.DefaultFolder = value; }
        }

        #endregion

        #region IsValidDataFile

        public bool IsValidDataFile
        {
            // Validity is decided entirely by the browser; this view adds no checks of its own.
            get { return browserDataFile.IsValid; }
        }

        #endregion

        #region NoneOption

        public ChoiceTaskNoneOption NoneOption
        {
            get
            {
                // Only a checked rdNone gives Present; any other state, even neither button
                // checked, gives NotPresent.
                if (rdNone.Checked)
                    return ChoiceTaskNoneOption.Present;

                return ChoiceTaskNoneOption.NotPresent;
            }
            set
            {
                // DualResponse is rejected before any radio button changes, so the current
                // selection stays as it was.
                if (value == ChoiceTaskNoneOption.DualResponse)
                    throw new Exception("Dual response none is not a valid none option for single csv files");
                if (value == ChoiceTaskNoneOption.Present)
                {
                    rdNone.Checked = true;
                }
                else
                {
                    // NotPresent, or any other enum value, selects rdNoNone. Both buttons share
                    // one group, so checking one unchecks the other.
                    rdNoNone.Checked = true;
                }
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SingleCSVFileView()
        {
            // Must run first, because browserDataFile is null until it is created here. The filter
            // set next replaces the designer's empty FileFilter.
            InitializeComponent();

            // Initialize some properties
            browserDataFile.FileFilter = CSVFile.FileFilter;

        }

        #endregion
    }
}
