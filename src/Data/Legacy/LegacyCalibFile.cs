/*
 * The legacy calibration (.cal) file: the names the file dialogs use. The file itself is read by
 * the calibration-file component (stubs/CoLegacyFileLib).
 */
namespace BRASATEC.Data.Legacy
{
	public static class LegacyCalibFile
	{
		public static readonly string FileFilter = "Calibration Files (*.cal)|*.cal";
		public static readonly string FileExtension = ".cal";
	}
}
