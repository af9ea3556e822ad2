/*
 * Part of the stand-in for the CoLegacyFileLib COM component (which cannot be had here): the
 * line reader that the choice, utility and calibration stand-ins share. The legacy text files hold
 * numbers separated by white space, written with the invariant culture, one group per line; a
 * record that ends early or holds a non-number raises an InvalidDataException that names the
 * respondent being read and the line.
 */
using System;
using System.Globalization;
using System.IO;

namespace CoLegacyFileLib
{
	internal class LegacyTextReader
	{
		#region Fields
		private StreamReader rdrFile;
		private string[] astrFields = new string[0];
		private int iField;
		private int iLine;
		#endregion

		#region Properties
		/// <summary>
		/// The respondent named in error messages; null while a record header is being read.
		/// </summary>
		public string Respondent { get; set; }
		#endregion

		#region Methods
		public LegacyTextReader(string strFile)
		{
			rdrFile = new StreamReader(strFile);
		}

		public void Rewind()
		{
			rdrFile.BaseStream.Seek(0, SeekOrigin.Begin);
			rdrFile.DiscardBufferedData();
			iLine = 0;
			astrFields = new string[0];
			iField = 0;
		}

		public void Close()
		{
			if (rdrFile != null)
			{
				rdrFile.Close();
				rdrFile = null;
			}
		}

		/// <summary>
		/// Skips blank lines and loads the first line of the next record; false at the end of the file.
		/// </summary>
		public bool StartRecord()
		{
			Respondent = null;
			string strLine;
			do
			{
				strLine = NextLine();
				if (strLine == null) return false;
			} while (strLine.Trim().Length == 0);
			Split(strLine);
			return true;
		}

		/// <summary>
		/// Loads the next line of the current record (it may be blank).
		/// </summary>
		public void StartLine(string strWhat)
		{
			string strLine = NextLine();
			if (strLine == null) throw Error("the record ends early ({0} is missing)", strWhat);
			Split(strLine);
		}

		/// <summary>
		/// Returns the next line as it stands (a label).
		/// </summary>
		public string Text(string strWhat)
		{
			string strLine = NextLine();
			if (strLine == null) throw Error("the file ends early ({0} is missing)", strWhat);
			return strLine;
		}

		public double Number(string strWhat)
		{
			if (iField >= astrFields.Length) throw Error("the record ends early ({0} is missing)", strWhat);
			string strField = astrFields[iField++];
			double dValue;
			if (!double.TryParse(strField, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				throw Error("'{0}' ({1}) is not a number", strField, strWhat);
			return dValue;
		}

		public int Whole(string strWhat)
		{
			double dValue = Number(strWhat);
			if (dValue % 1 != 0 || Math.Abs(dValue) > int.MaxValue)
				throw Error("'{0}' ({1}) is not a whole number", dValue, strWhat);
			return (int)dValue;
		}

		public Exception Error(string strFormat, params object[] aoArgs)
		{
			string strWhere = Respondent == null ? string.Format("Line {0}", iLine) : string.Format("Respondent {0}, line {1}", Respondent, iLine);
			return new InvalidDataException(strWhere + ": " + string.Format(CultureInfo.InvariantCulture, strFormat, aoArgs) + ".");
		}

		private string NextLine()
		{
			string strLine = rdrFile.ReadLine();
			if (strLine != null) iLine++;
			return strLine;
		}

		private void Split(string strLine)
		{
			astrFields = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			iField = 0;
		}
		#endregion
	}
}
