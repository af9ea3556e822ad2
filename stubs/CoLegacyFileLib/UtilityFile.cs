/*
 * Stands in for the utility-file reader and writer of the CoLegacyFileLib COM component, which
 * cannot be had here. It reads and writes part-worth utilities (.hbu), numbers separated by white
 * space (invariant culture):
 *
 * <attributes> <none: 0/1> <min groups> <max groups>
 * <levels of each attribute>
 * <coding of each attribute: 0 part-worth, 1 linear (PUNIT), 2 part-worth linear (PWUNIT)>
 * <interaction pairs> <first and second attribute of each pair, from 0>
 * <count of labels>
 * <one label per line>
 * one line per respondent:
 * <respondent> <calibrated 0/1> <fit> <interview duration> <count of merged variables> <merged variables> <count of utilities> <utilities>
 *
 * Utilities run attribute by attribute, one per level (one for a linear attribute), then for each
 * interaction pair levels(first) x levels(second) row by row, then the none utility when none is 1.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace CoLegacyFileLib
{
	#region Enums
	public enum ENUM_LEGACY_FILE_ENCODING
	{
		ENUM_LEGACY_FILE_ENCODING_ASCII = 0,
	}

	public enum ENUM_LEGACY_FILE_LINEFEED
	{
		ENUM_LEGACY_FILE_LINEFEED_CRLF = 0,
	}

	public enum ENUM_LEGACY_FILE_ATT_CODING
	{
		ENUM_LEGACY_FILE_ATT_CODING_PARTWORTH = 0,
		ENUM_LEGACY_FILE_ATT_CODING_PUNIT = 1,
		ENUM_LEGACY_FILE_ATT_CODING_PWUNIT = 2,
	}
	#endregion

	public interface IUtilityFile
	{
		void CreateNew(string bstrFile, ENUM_LEGACY_FILE_ENCODING enumEncoding, ENUM_LEGACY_FILE_LINEFEED enumLinefeed);
		void WriteHeader(int iAttributes, ref int[] aiLevels, ref ENUM_LEGACY_FILE_ATT_CODING[] aenumCodings, ref int[] aiInteractions,
			ref string[] astrLabels, bool bNone, int iMinGroups, int iMaxGroups);
		void AddRespondent(int iRespondent, bool bCalibrated, double dFit, int iDuration, ref double[] adMerged, ref double[] adUtilities);
		void OpenRead(string bstrFile);
		void ReadHeader(ref int iAttributes, ref int[] aiLevels, ref ENUM_LEGACY_FILE_ATT_CODING[] aenumCodings, ref int[] aiInteractions,
			ref string[] astrLabels, ref bool bNone, ref int iMinGroups, ref int iMaxGroups);
		bool ReadNextRespondent(ref int iRespondent, ref bool bCalibrated, ref double dFit, ref int iDuration, ref double[] adMerged, ref double[] adUtilities);
		void Close();
	}

	public class CoUtilityFileClass : IUtilityFile
	{
		#region Fields
		private StreamWriter wrtFile;
		private LegacyTextReader rdrFile;
		#endregion

		#region Writing
		public void CreateNew(string bstrFile, ENUM_LEGACY_FILE_ENCODING enumEncoding, ENUM_LEGACY_FILE_LINEFEED enumLinefeed)
		{
			wrtFile = new StreamWriter(bstrFile, false, enumEncoding == ENUM_LEGACY_FILE_ENCODING.ENUM_LEGACY_FILE_ENCODING_ASCII ? Encoding.ASCII : Encoding.UTF8);
			wrtFile.NewLine = enumLinefeed == ENUM_LEGACY_FILE_LINEFEED.ENUM_LEGACY_FILE_LINEFEED_CRLF ? "\r\n" : "\n";
		}

		public void WriteHeader(int iAttributes, ref int[] aiLevels, ref ENUM_LEGACY_FILE_ATT_CODING[] aenumCodings, ref int[] aiInteractions,
			ref string[] astrLabels, bool bNone, int iMinGroups, int iMaxGroups)
		{
			int[] aiCodings = new int[iAttributes];
			for (int a = 0; a < iAttributes; a++) aiCodings[a] = (int)aenumCodings[a];
			int[] aiPairs = aiInteractions ?? new int[0];
			string[] astrAll = astrLabels ?? new string[0];

			wrtFile.WriteLine("{0} {1} {2} {3}", iAttributes, bNone ? 1 : 0, iMinGroups, iMaxGroups);
			wrtFile.WriteLine(string.Join(" ", aiLevels));
			wrtFile.WriteLine(string.Join(" ", aiCodings));
			wrtFile.WriteLine((aiPairs.Length / 2 + " " + string.Join(" ", aiPairs)).Trim());
			wrtFile.WriteLine(astrAll.Length);
			foreach (string strLabel in astrAll) wrtFile.WriteLine(strLabel);
		}

		public void AddRespondent(int iRespondent, bool bCalibrated, double dFit, int iDuration, ref double[] adMerged, ref double[] adUtilities)
		{
			StringBuilder bldrLine = new StringBuilder();
			bldrLine.AppendFormat("{0} {1} {2} {3}", iRespondent, bCalibrated ? 1 : 0, Format(dFit), iDuration);
			foreach (double[] adValues in new double[][] { adMerged ?? new double[0], adUtilities ?? new double[0] })
			{
				bldrLine.Append(" ").Append(adValues.Length);
				foreach (double dValue in adValues) bldrLine.Append(" ").Append(Format(dValue));
			}
			wrtFile.WriteLine(bldrLine.ToString());
		}

		private static string Format(double dValue)
		{
			return dValue.ToString("R", CultureInfo.InvariantCulture);
		}
		#endregion

		#region Reading
		public void OpenRead(string bstrFile)
		{
			rdrFile = new LegacyTextReader(bstrFile);
		}

		public void ReadHeader(ref int iAttributes, ref int[] aiLevels, ref ENUM_LEGACY_FILE_ATT_CODING[] aenumCodings, ref int[] aiInteractions,
			ref string[] astrLabels, ref bool bNone, ref int iMinGroups, ref int iMaxGroups)
		{
			rdrFile.StartLine("the header");
			iAttributes = rdrFile.Whole("the count of attributes");
			bNone = rdrFile.Whole("the none flag") != 0;
			iMinGroups = rdrFile.Whole("the minimum groups");
			iMaxGroups = rdrFile.Whole("the maximum groups");

			rdrFile.StartLine("the levels");
			aiLevels = new int[iAttributes];
			for (int a = 0; a < iAttributes; a++) aiLevels[a] = rdrFile.Whole("the levels of an attribute");

			rdrFile.StartLine("the codings");
			aenumCodings = new ENUM_LEGACY_FILE_ATT_CODING[iAttributes];
			for (int a = 0; a < iAttributes; a++) aenumCodings[a] = (ENUM_LEGACY_FILE_ATT_CODING)rdrFile.Whole("the coding of an attribute");

			rdrFile.StartLine("the interactions");
			aiInteractions = new int[2 * rdrFile.Whole("the count of interaction pairs")];
			for (int i = 0; i < aiInteractions.Length; i++) aiInteractions[i] = rdrFile.Whole("an interaction attribute");

			rdrFile.StartLine("the count of labels");
			astrLabels = new string[rdrFile.Whole("the count of labels")];
			for (int i = 0; i < astrLabels.Length; i++) astrLabels[i] = rdrFile.Text("a label");
		}

		public bool ReadNextRespondent(ref int iRespondent, ref bool bCalibrated, ref double dFit, ref int iDuration, ref double[] adMerged, ref double[] adUtilities)
		{
			if (!rdrFile.StartRecord()) return false;
			int iId = rdrFile.Whole("the respondent number");
			rdrFile.Respondent = iId.ToString();
			bool bCal = rdrFile.Whole("the calibrated flag") != 0;
			double dReadFit = rdrFile.Number("the fit");
			int iReadDuration = rdrFile.Whole("the interview duration");
			double[] adReadMerged = new double[rdrFile.Whole("the count of merged variables")];
			for (int i = 0; i < adReadMerged.Length; i++) adReadMerged[i] = rdrFile.Number("a merged variable");
			double[] adReadUtilities = new double[rdrFile.Whole("the count of utilities")];
			for (int i = 0; i < adReadUtilities.Length; i++) adReadUtilities[i] = rdrFile.Number("a utility");

			iRespondent = iId;
			bCalibrated = bCal;
			dFit = dReadFit;
			iDuration = iReadDuration;
			adMerged = adReadMerged;
			adUtilities = adReadUtilities;
			return true;
		}
		#endregion

		public void Close()
		{
			if (wrtFile != null)
			{
				wrtFile.Close();
				wrtFile = null;
			}
			if (rdrFile != null)
			{
				rdrFile.Close();
				rdrFile = null;
			}
		}
	}
}
