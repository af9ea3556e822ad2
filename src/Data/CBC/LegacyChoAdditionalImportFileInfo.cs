namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Stores the filename, required bit, and selected bit.
	/// </summary>
	public class LegacyChoAdditionalImportFileInfo
	{
		public string FileName { get; set; }
		public bool Required { get; set; }
		public bool Selected { get; set; }

		/// <summary>
		/// Holds the file name, whether the file is required, and whether it is selected.
		/// </summary>
		public LegacyChoAdditionalImportFileInfo(string strFile, bool bRequired, bool bSelected)
		{
			FileName = strFile;
			Required = bRequired;
			Selected = bSelected;
		}
	}
}
