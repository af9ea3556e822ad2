/*
 * A plain reader of comma-separated files. Fields are split on the culture's list separator
 * and trimmed; there is no quoting. Line keeps the number of the line last read, for messages.
 */
using System.Globalization;
using System.IO;

namespace BRASATEC.Data.IO
{
	/// <summary>
	/// Reads a CSV file line by line as arrays of fields.
	/// </summary>
	public class CSVFile
	{
		#region Constants
		public static readonly string FileFilter = "CSV Files (*.csv)|*.csv";
		public static readonly string FileExtension = ".csv";
		#endregion

		#region Member Variables
		private StreamReader reader;
		private string strSeparator;
		private int iLine = 0;
		#endregion

		#region Construction and Opening
		protected CSVFile() { }

		public static CSVFile Open(string strFileName, CultureInfo locale)
		{
			CSVFile file = new CSVFile();
			file.reader = new StreamReader(strFileName);
			file.strSeparator = locale.TextInfo.ListSeparator;
			return file;
		}

		public void Close()
		{
			if (reader != null)
			{
				reader.Close();
				reader = null;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// The 1-based number of the line last read; 0 before the first read.
		/// </summary>
		public int Line
		{
			get { return iLine; }
		}
		#endregion

		#region Seek/Read functions
		/// <summary>
		/// Returns null at the end of the file and an empty array for a blank line.
		/// </summary>
		public string[] ReadLine()
		{
			string strLine = reader.ReadLine();
			if (strLine == null)
			{
				return null;
			}
			iLine++;
			if (strLine.Trim().Length == 0)
			{
				return new string[0];
			}
			string[] astrFields = strLine.Split(new string[] { strSeparator }, System.StringSplitOptions.None);
			for (int i = 0; i < astrFields.Length; i++)
			{
				astrFields[i] = astrFields[i].Trim();
			}
			return astrFields;
		}

		public void SeekToBegin()
		{
			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			reader.DiscardBufferedData();
			iLine = 0;
		}
		#endregion
	}
}
