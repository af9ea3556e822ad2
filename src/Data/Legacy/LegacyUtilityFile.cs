/*
 * The legacy HB utility (.hbu) and draws (.dra) files: the names the file dialogs use. The files
 * themselves are read and written by the utility-file component (stubs/CoLegacyFileLib).
 */
namespace BRASATEC.Data.Legacy
{
	public static class LegacyUtilityFile
	{
		public static readonly string FileFilter = "Utility Files (*.hbu)|*.hbu";
		public static readonly string DrawFileFilter = "Draws Files (*.dra)|*.dra";
		public static readonly string DrawFileExtension = ".dra";
	}
}
