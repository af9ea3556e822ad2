/*
 * Stands in for the calibration-file reader of the CoLegacyFileLib COM component, which cannot be
 * had here. It reads calibration concepts (.cal), numbers separated by white space (invariant
 * culture):
 *
 * <respondent> <concepts> <attributes>
 * one line per concept: <level of each attribute, from 1> <response on the study's scale>
 *
 * The levels come back as one flat array, concept by concept.
 */
using System;

namespace CoLegacyFileLib
{
	public interface ICalFile
	{
		void OpenRead(string bstrFile);
		bool ReadNextRespondent(ref int iRespondent, ref int iConcepts, ref int iAttributes, ref int[] aiLevels, ref double[] adResponses);
		void Close();
	}

	public class CoCalFileClass : ICalFile
	{
		private LegacyTextReader rdrFile;

		#region ICalFile Members
		public void OpenRead(string bstrFile)
		{
			rdrFile = new LegacyTextReader(bstrFile);
		}

		public bool ReadNextRespondent(ref int iRespondent, ref int iConcepts, ref int iAttributes, ref int[] aiLevels, ref double[] adResponses)
		{
			if (!rdrFile.StartRecord()) return false;
			int iId = rdrFile.Whole("the respondent number");
			rdrFile.Respondent = iId.ToString();
			int iNumConcepts = rdrFile.Whole("the count of concepts");
			int iAtts = rdrFile.Whole("the count of attributes");

			int[] aiReadLevels = new int[iNumConcepts * iAtts];
			double[] adReadResponses = new double[iNumConcepts];
			for (int c = 0; c < iNumConcepts; c++)
			{
				rdrFile.StartLine(string.Format("concept {0}", c + 1));
				for (int a = 0; a < iAtts; a++) aiReadLevels[c * iAtts + a] = rdrFile.Whole("a level");
				adReadResponses[c] = rdrFile.Number("the response");
			}

			iRespondent = iId;
			iConcepts = iNumConcepts;
			iAttributes = iAtts;
			aiLevels = aiReadLevels;
			adResponses = adReadResponses;
			return true;
		}

		public void Close()
		{
			if (rdrFile != null)
			{
				rdrFile.Close();
				rdrFile = null;
			}
		}
		#endregion
	}
}
