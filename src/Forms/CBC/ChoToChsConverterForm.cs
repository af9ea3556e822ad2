/*
 * Lets the user pick a source file and a response file, converts them with
 * ChoToChsConverter.Convert into a file next to the source, then closes itself. Both browsers
 * share one change handler that enables the Begin link only while both selections are valid.
 * Clicking Begin locks the browsers, shows a marquee bar, converts on the UI thread, raises
 * ReportToUser with a success or error message and closes the form. The IProgressMeter members
 * drive the status-strip bar, and pump window messages through DoEvents so the form stays
 * responsive during long work.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BRASATEC.Data.CBC;
using BRASATEC.Data.IO;
using BRASATEC.Forms.Controls;

namespace BRASATEC.Forms.CBC
{
    public partial class ChoToChsConverterForm : Form, BRASATEC.Application.IProgressMeter
    {
        #region Events

        /// <summary>
        /// Delegate for handling the ReportToUser event.
        /// </summary>
        /// <param name="strReport">Report text.</param>
        public delegate void TextReportHandler(string strReport);
        /// <summary>
        /// Occurs when text has been listed to the device-independent text report.
        /// </summary>
        public event TextReportHandler ReportToUser;

        /// <summary>
        /// Occurs when the form asks for online help.
        /// </summary>
        public event EventHandler OnlineHelpRequested;

        #endregion // Events
        #region Fields (2) 

        /// <summary>
        /// Flag indicating whether the progress meter has been canceled.
        /// </summary>
        protected bool bCanceled = false;
        /// <summary>
        /// Flag indicating whether or not the cancel button is enabled.
        /// </summary>
        protected bool bCancelEnabled = true;

        #endregion Fields 
        #region Properties (2) 

        /// <summary>
        /// Write-only; sets the same starting folder on both browsers.
        /// </summary>
        public string DefaultFolder
        {
            set
            {
                this.browserCho.DefaultFolder = value;
                this.browserResponse.DefaultFolder = value;
            }
        }

        /// <summary>
        /// Passed to the converter; the constructor sets it to the thread's culture, and a host may
        /// replace it before the user clicks Begin.
        /// </summary>
        public CultureInfo CurrentCulture
        {
          get;
          set;
        }

        #endregion Properties 
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoToChsConverterForm"/> class.
        /// </summary>
        public ChoToChsConverterForm()
        {
            // Must run first: it creates the browser controls that the DefaultFolder setter and
            // the filter lines below write to.
            InitializeComponent();

            // General.
            DefaultFolder = System.IO.Directory.GetCurrentDirectory();
            CurrentCulture = CultureInfo.CurrentCulture;

            // The designer leaves both filters empty, so these assignments must come after
            // InitializeComponent to take effect.
            this.browserCho.FileFilter = LegacyChoFile.ChoFileFilter;
            this.browserResponse.FileFilter = CSVFile.FileFilter;
        }
        
        #endregion Constructors 
        #region Methods (3) 

        // Private Methods (3) 

        private void browser_FileNameChanged(string strFileName)
        {
            // Re-checks both browsers on every change, whichever one fired, and ignores
            // strFileName. If either name is empty or invalid, Begin is disabled again.
            this.toolStripLabelBegin.Enabled =
                (!string.IsNullOrEmpty(this.browserCho.FileName) &&
                this.browserCho.IsValid &&
                !string.IsNullOrEmpty(this.browserResponse.FileName) &&
                this.browserResponse.IsValid);
        }

        /// <summary>
        /// Runs the conversion synchronously on the UI thread. The form closes afterwards whatever
        /// the outcome, so each instance performs one conversion.
        /// </summary>
        private void toolStripLabelBegin_Click(object sender, EventArgs e)
        {
            // Initialised because it is passed by ref; it first receives the converter's log and
            // then the final message.
            string strLog = string.Empty;

            try
            {
                // Get the data.
                string strFileCho = this.browserCho.FileName;
                // Only the extension changes; folder and base name are kept. A source path with no
                // extension gets ChsFileExtension appended.
                string strFileChs = Path.ChangeExtension(strFileCho, LegacyChoFile.ChsFileExtension);
                string strFileResponse = this.browserResponse.FileName;

                // Update the controls.
                this.browserCho.Enabled = false;
                // Locks both browsers so the file names cannot change while the conversion runs.
                this.browserResponse.Enabled = false;
                // Called before Begin so that Begin, which reads bCancelEnabled, leaves the Cancel
                // link hidden.
                this.EnableCancel(false);
                // No range or step is set for this run, so the bar runs as a marquee.
                this.EnableVisualProgress(false);
                // Swaps the Begin link for the progress bar. End is never called because the form
                // closes afterwards.
                this.Begin();

                // Convert.
                if (!ChoToChsConverter.Convert(
                    strFileChs,
                    strFileCho,
                    strFileResponse,
                    this.CurrentCulture,
                    ref strLog))
                {
                    // Turns a false result into an exception so the catch block reports the
                    // converter's log as the error and the success message is skipped.
                    throw new Exception(strLog);
                }

                // Success.
                strLog = string.Format("The file '{0}' has been written successfully.", strFileChs);
            }
            catch (Exception ex)
            {
                // Replaces any partial log with a single error line.
                strLog = string.Format("The following error occurred: {0}", ex.Message);
            }
            finally
            {
                // The finally block reports and closes on both success and failure; the event is
                // raised only if a handler is attached.
                if (this.ReportToUser != null)
                    this.ReportToUser(strLog);

                this.Close();
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so this handler sees F1 even when a child control has
        /// focus.
        /// </summary>
        private void ChoToChsConverterForm_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1:
                    if (this.OnlineHelpRequested != null)
                        this.OnlineHelpRequested(this, EventArgs.Empty);
                    // Marks F1 as handled even when nobody listens, so it goes no further.
                    e.Handled = true;
                    break;
            }
        }

        #endregion Methods 

        #region IProgressMeter Members

        /// <summary>
        /// Begins to use the progress meter.
        /// </summary>
        public void Begin()
        {
            // The Cancel link appears only when cancelling is enabled at this moment.
            this.toolStripProgress.Visible = true;
            this.toolStripLabelBegin.Visible = false;
            this.toolStripLabelCancel.Visible = this.bCancelEnabled;
        }

        /// <summary>
        /// Ends the use of the progress meter.
        /// </summary>
        public void End()
        {
            this.toolStripProgress.Visible = false;
            this.toolStripLabelBegin.Visible = true;
            this.toolStripLabelCancel.Visible = false;
        }

        /// <summary>
        /// Switches between a continuous and a marquee progress display.
        /// </summary>
        /// <param name="bEnable">Flag requesting a continuous (true) or marquee (false) display.</param>
        public void EnableVisualProgress(bool bEnable)
        {
            if (bEnable)
                this.toolStripProgress.Style = ProgressBarStyle.Continuous;
            else
                this.toolStripProgress.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Enable or disable the ability to cancel. It returns the previous state.
        /// </summary>
        /// <param name="bEnable">Flag representing the request to enable or disable the cancel ability.</param>
        public bool EnableCancel(bool bEnable)
        {
            // Returns the old state so a caller can restore it. The link's visibility is updated
            // at once only while the bar is shown; otherwise Begin applies the flag later.
            bool bPrevious = this.bCancelEnabled;
            this.bCancelEnabled = bEnable;
            if (this.toolStripProgress.Visible)
                this.toolStripLabelCancel.Visible = this.bCancelEnabled;
            return bPrevious;
        }

        /// <summary>
        /// Sets the minimum and maximum values for the progress meter.
        /// </summary>
        /// <param name="iMin">Minimum value.</param>
        /// <param name="iMax">Maximum value.</param>
        public void SetParameters(int iMin, int iMax)
        {
            // Uses a step of 1 per IncrementPosition call.
            this.SetParameters(iMin, iMax, 1);
        }

        /// <summary>
        /// Sets the minimum and maximum values for the progress meter and the increment
        /// per step.
        /// </summary>
        /// <param name="iMin">Minimum value.</param>
        /// <param name="iMax">Maximum value.</param>
        /// <param name="iIncrement">Increment value.</param>
        public void SetParameters(int iMin, int iMax, int iIncrement)
        {
            this.toolStripProgress.Minimum = iMin;
            this.toolStripProgress.Maximum = iMax;
            // PerformStep in IncrementPosition adds this amount to the bar's value.
            this.toolStripProgress.Step = iIncrement;
        }

        /// <summary>
        /// Sets the current position of the progress meter. This is absolute position.
        /// </summary>
        /// <param name="iPosition">Position.</param>
        public void SetPosition(int iPosition)
        {
            SetPosition(iPosition, string.Empty);
        }

        /// <summary>
        /// Sets the current position of the progress meter. This is absolute position.
        /// </summary>
        /// <param name="iPosition">Position.</param>
        public void SetPosition(int iPosition, string strMsg)
        {
            // ProgressBar throws ArgumentOutOfRangeException if the position lies outside
            // Minimum..Maximum. strMsg is not shown.
            this.toolStripProgress.Value = iPosition;
            // Lets the bar repaint and queued input run, since the work occupies the UI thread.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Increments the current position of the progress meter. This is a relative position.
        /// </summary>
        public void IncrementPosition()
        {
            this.IncrementPosition(string.Empty);
        }

        /// <summary>
        /// Increments the current position of the progress meter. This is a relative position.
        /// </summary>
        /// <param name="strMsg">Report string</param>
        public void IncrementPosition(string strMsg)
        {
            // PerformStep stops at Maximum. For example, with Min 0, Max 10 and Step 3, successive
            // calls give 3, 6, 9, 10.
            this.toolStripProgress.PerformStep();
            System.Windows.Forms.Application.DoEvents();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Determines if the user has canceled the operation.
        /// </summary>
        /// <returns>Flag indicating whether or not the operation was canceled.</returns>
        public bool CheckForCancel()
        {
            // Processes pending messages first so a click queued during the work can be handled
            // before the flag is read.
            System.Windows.Forms.Application.DoEvents();
            return this.bCanceled;
        }

        #endregion // Helpers
    }
}
