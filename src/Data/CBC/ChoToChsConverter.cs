using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Writes a CHS file: each respondent's record of the CHO file, with the points of the response
	/// CSV file (RespID,points..., one row per respondent) on each task's answer line.
	/// </summary>
	public static class ChoToChsConverter
	{
		public static bool Convert(string strChs, string strCho, string strResponse, CultureInfo locale, ref string strLog)
		{
			bool bSuccess = true;
			bool bCreated = false;
			LegacyChoFile cho = null;
			try
			{
				Dictionary<double, double[]> dicPoints = ReadPoints(strResponse, locale);
				cho = LegacyChoFile.OpenFile(strCho);
				int iWritten = 0;
				using (StreamWriter chs = new StreamWriter(strChs, false, Encoding.ASCII))
				{
					bCreated = true;
					CBCRespondent resp = null;
					while (cho.ReadNextRespondent(out resp))
					{
						WriteRespondent(chs, resp, dicPoints);
						iWritten++;
					}
				}
				strLog = string.Format("{0} respondents were written to '{1}'.", iWritten, strChs);
			}
			catch (Exception ex)
			{
				// A failed run leaves no partial file behind.
				strLog = ex.Message;
				bSuccess = false;
				if (bCreated) File.Delete(strChs);
			}
			finally
			{
				if (cho != null && cho.IsOpen) cho.Close();
			}
			return bSuccess;
		}

		/// <summary>
		/// Reads the points of each respondent by number; an optional label row comes first.
		/// </summary>
		private static Dictionary<double, double[]> ReadPoints(string strResponse, CultureInfo locale)
		{
			Dictionary<double, double[]> dicPoints = new Dictionary<double, double[]>();
			CSVFile csv = CSVFile.Open(strResponse, locale);
			try
			{
				string[] astrTokens;
				bool bFirst = true;
				while ((astrTokens = csv.ReadLine()) != null)
				{
					if (astrTokens.Length == 0) continue;
					double[] adValues = new double[astrTokens.Length];
					// A first row whose respondent field is not a number holds the labels
					bool bLabels = bFirst && !double.TryParse(astrTokens[0], NumberStyles.Float, locale, out adValues[0]);
					bFirst = false;
					if (bLabels) continue;
					for (int i = 0; i < astrTokens.Length; i++)
					{
						if (!double.TryParse(astrTokens[i], NumberStyles.Float, locale, out adValues[i]))
						{
							throw new Exception(string.Format("Error in '{0}' on line {1}: the value '{2}' of respondent {3} is not a number.",
								strResponse, csv.Line, astrTokens[i], astrTokens[0]));
						}
					}
					double[] adPoints = new double[astrTokens.Length - 1];
					Array.Copy(adValues, 1, adPoints, 0, adPoints.Length);
					dicPoints[adValues[0]] = adPoints;
				}
			}
			finally
			{
				csv.Close();
			}
			return dicPoints;
		}

		/// <summary>
		/// Writes one CHS record: the header line, the extra values and, for each task, the concepts
		/// shown, their levels and the points (the none concept's last when there is one).
		/// </summary>
		private static void WriteRespondent(StreamWriter chs, CBCRespondent resp, Dictionary<double, double[]> dicPoints)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			ChoiceTaskNoneOption enumNone = resp.NumTasks > 0 ? resp.NoneOption : ChoiceTaskNoneOption.NotPresent;
			// Points per concept leave no room for the second answer of a dual-response none
			if (enumNone == ChoiceTaskNoneOption.DualResponse)
			{
				throw new Exception(string.Format("Respondent {0} uses a dual response none option, which is not compatible with constant sum (.chs) files.  Conversion cannot continue.", resp.RespondentID));
			}

			double[] adPoints;
			if (!dicPoints.TryGetValue(double.Parse(resp.RespondentID, inv), out adPoints))
			{
				throw new Exception(string.Format("Respondent {0} has no row in the response file.", resp.RespondentID));
			}
			int iNumConcepts = 0;
			foreach (ChoiceTask task in resp.Tasks)
				iNumConcepts += task.NumConcepts;
			if (adPoints.Length != iNumConcepts)
			{
				throw new Exception(string.Format("Respondent {0} has {1} points in the response file, but {2} concepts in the choice file.", resp.RespondentID, adPoints.Length, iNumConcepts));
			}

			int iNone = enumNone == ChoiceTaskNoneOption.Present ? 1 : 0;
			int iNumAtts = resp.NumTasks > 0 ? resp.Tasks[0].NumAttributes : 0;
			chs.WriteLine(string.Format(inv, "{0} {1} {2} {3} {4}", resp.RespondentID, resp.NumDemographics, iNumAtts, resp.NumTasks, iNone));
			chs.WriteLine(string.Join(" ", Array.ConvertAll(resp.Demographics, d => d.ToString(inv))));
			int idx = 0;
			foreach (ChoiceTask task in resp.Tasks)
			{
				// The reader appends the none concept; the record lists only the concepts shown
				int iShown = task.NumConcepts - iNone;
				chs.WriteLine(iShown.ToString(inv));
				for (int c = 0; c < iShown; c++)
				{
					double[] adLevels = new double[task.NumAttributes];
					for (int a = 0; a < task.NumAttributes; a++)
						adLevels[a] = task[c, a];
					chs.WriteLine(string.Join(" ", Array.ConvertAll(adLevels, d => d.ToString(inv))));
				}
				for (int c = 0; c < task.NumConcepts; c++)
					chs.Write("{0} ", adPoints[idx++].ToString(inv));
				chs.WriteLine(task.ResponseTime.ToString(inv));
			}
		}
	}
}
