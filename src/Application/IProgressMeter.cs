/*
 * Progress reporting for long jobs. The dialogs implement IProgressMeter; the readers, converters
 * and the calibration call it between Begin and End and stop when CheckForCancel is true.
 */
namespace BRASATEC.Application
{
	/// <summary>
	/// Shows the progress of a long job and reports a cancel request.
	/// </summary>
	public interface IProgressMeter
	{
		void Begin();
		void End();
		/// <summary>
		/// False shows activity only, without a measured position.
		/// </summary>
		void EnableVisualProgress(bool bEnable);
		/// <summary>
		/// Returns the earlier setting.
		/// </summary>
		bool EnableCancel(bool bEnable);
		void SetParameters(int iMin, int iMax);
		void SetParameters(int iMin, int iMax, int iIncrement);
		void SetPosition(int iPosition);
		void SetPosition(int iPosition, string strMsg);
		void IncrementPosition();
		void IncrementPosition(string strMsg);
		bool CheckForCancel();
	}

	/// <summary>
	/// The host's status display, handed in; it is used as a progress meter.
	/// </summary>
	public interface IStatus : IProgressMeter
	{
	}
}
