/*
 * Combines a design-file browser, a response-file browser and response-type options into one user
 * control, and exposes the chosen files, folder, validity and settings as properties. The 'dual
 * response none' checkbox is enabled only while discrete choice is selected and DesignHasNone is
 * false. The constructor, the DesignHasNone setter and the radio handler each apply this same
 * rule.
 */
using System;
using System.Windows.Forms;

using BRASATEC.Data.CBC;
using BRASATEC.Data.IO;
using BRASATEC.Forms.Controls;
using BRASATEC.Application;

namespace BRASATEC.Forms.Controls.CBC
{
    public partial class DualCSVFileView : UserControl
    {
        /// <summary>
        /// Backing field for DesignHasNone; while true, the dual-response-none checkbox stays
        /// disabled.
        /// </summary>
        private bool bDesignHasNone = false;

        #region Events

        /// <summary>
        /// Attaches one handler to both browsers, so a single subscription fires when either file
        /// name changes; removing the handler detaches it from both.
        /// </summary>
        public event FileNameChangedHandler FileNameChanged
        {
            add
            {
                this.browserDesignFile.FileNameChanged += value;
                this.browserResponseFile.FileNameChanged += value;
            }
            remove
            {
                this.browserDesignFile.FileNameChanged -= value;
                this.browserResponseFile.FileNameChanged -= value;
            }
        }

        /// <summary>
        /// Hides the base event so that clicks on any child label, browser, group or button also
        /// reach the subscriber, as well as clicks on the control's own surface.
        /// </summary>
        public new event MouseEventHandler MouseClick
        {
            add
            {
                base.MouseClick += value;
                this.lblDesignFile.MouseClick += value;
                this.browserDesignFile.MouseClick += value;
                this.lblResponseFile.MouseClick += value;
                this.browserResponseFile.MouseClick += value;
                this.groupDataInfo.MouseClick += value;
                this.groupResponseType.MouseClick += value;
                this.rdChoice.MouseClick += value;
                this.rdConstantSum.MouseClick += value;
                this.ckDualResponseNone.MouseClick += value;
            }
            remove
            {
                base.MouseClick -= value;
                this.lblDesignFile.MouseClick -= value;
                this.browserDesignFile.MouseClick -= value;
                this.lblResponseFile.MouseClick -= value;
                this.browserResponseFile.MouseClick -= value;
                this.groupDataInfo.MouseClick -= value;
                this.groupResponseType.MouseClick -= value;
                this.rdChoice.MouseClick -= value;
                this.rdConstantSum.MouseClick -= value;
                this.ckDualResponseNone.MouseClick -= value;
            }
        }
        #endregion

        #region Property Accessors

        public string DesignFile
        {
            get { return this.browserDesignFile.FileName; }
            set { this.browserDesignFile.FileName = value; }
        }

        public string ResponseFile
        {
            get { return this.browserResponseFile.FileName; }
            set { this.browserResponseFile.FileName = value; }
        }


        public string DefaultFolder
        {
            // Reads only the design browser, which relies on the setter always writing the same
            // folder to both browsers.
            get { return this.browserDesignFile.DefaultFolder; }
            set
            {
                this.browserDesignFile.DefaultFolder = value;
                this.browserResponseFile.DefaultFolder = value;
            }
        }

        public bool DualResponseNone
        {
            // A tick counts only under discrete choice and without a none in the design, because
            // disabling the box does not clear it; a tick left behind is ignored.
            get { return rdChoice.Checked && !bDesignHasNone && ckDualResponseNone.Checked; }
        }

        public bool DesignHasNone
        {
            get { return this.bDesignHasNone; }
            set
            {
                this.bDesignHasNone = value;
                // Re-applies the enable rule at once, so setting true while discrete choice is
                // selected disables the box.
                this.ckDualResponseNone.Enabled = rdChoice.Checked && !value;
            }
        }

        public ChoiceTaskResponseType ResponseType
        {
            // Maps the checked radio button to a response type; the exception covers the case
            // where neither button is checked.
            get
            {
                if (rdChoice.Checked)
                {
                    return ChoiceTaskResponseType.PerTask;
                }
                else if (rdConstantSum.Checked)
                {
                    return ChoiceTaskResponseType.PerConcept;
                }
                else
                {
                    throw new Exception("Internal error: Report this to Valletec Software.  Somebody really screwed up.");
                }
            }
        }

        public bool IsValidDesignFile
        {
            get { return this.browserDesignFile.IsValid; }
        }

        public bool IsValidResponseFile
        {
            get { return this.browserResponseFile.IsValid; }
        }
        #endregion

        #region Constructors & Destructors

        public DualCSVFileView()
        {
            InitializeComponent();

            browserDesignFile.FileFilter = CSVFile.FileFilter;
            browserResponseFile.FileFilter = CSVFile.FileFilter;

            // Applies the enable rule for the initial state, because the handler runs only on
            // later changes; with the default of discrete choice and a false flag, the box starts
            // enabled.
            ckDualResponseNone.Enabled = rdChoice.Checked && !bDesignHasNone;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs when rdChoice is checked and when it is unchecked, so choosing chip allocation
        /// disables the box and returning to discrete choice re-enables it unless DesignHasNone is
        /// set.
        /// </summary>
        private void rdChoice_CheckedChanged(object sender, EventArgs e)
        {
            ckDualResponseNone.Enabled = rdChoice.Checked && !bDesignHasNone;
        }
        #endregion
    }
}
