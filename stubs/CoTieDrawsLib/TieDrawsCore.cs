/*
 * Stands in for the CoTieDrawsLib COM component, which cannot be had here. It reads the header of
 * the part-worth utilities (.hbu, through the CoLegacyFileLib stand-in) to find each attribute's
 * utilities, and the draws (.dra), numbers separated by white space (invariant culture):
 *
 * One draw per line: <respondent> <utilities in the .hbu order>
 *
 * (attribute by attribute, one per level, one for a linear attribute; then each interaction pair
 * levels(first) x levels(second); then the none utility when none is 1). It writes the tied draws
 * beside the draws file as <name>_tied.dra, in the same layout, and its result text names that
 * file and says how many draws it read and how many values it tied.
 *
 * For each draw and each constraint added (attribute and level numbers from 0): a level constraint
 * (attribute, preferred, other) is broken when the other level's utility is above the preferred
 * one's; a linear-zero constraint is broken when the attribute's first utility is below 0
 * (GreaterThan) or above 0 (LessThan) and then becomes 0; a two-linears constraint (a1, comparator,
 * a2) wants a1's first utility >= a2's (GreaterThan) or <= (LessThan). A broken level or two-linears
 * constraint sets both values to their mean.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using BRASATEC.Data.CBC;
using CoLegacyFileLib;

namespace CoTieDrawsLib
{
	public interface IProgressWindow
	{
		void SetParentWindow(int hWnd);
		void ShowProgress(string bstrTitle);
		void AddMessage(string bstrText, double dProgress);
		bool UserQuery(string bstrText);
		bool PumpCheckIsCanceled();
		void PumpUntilClose();
		void HideProgress();
		void SetFinalReport(string bstrReport);
	}

	public interface ITieDraws
	{
		void AddLevelConstraint(short iAttribute, short iPreferred, short iOther);
		void AddLinearZeroConstraint(short iAttribute, ConstraintComparator enumComparator);
		void AddTwoLinearsConstraint(short iAttribute1, ConstraintComparator enumComparator, short iAttribute2);
		bool DoTieDraws(string bstrHbu, string bstrDra, IProgressWindow progress, ref string bstrResults);
	}

	public class TieDrawsClass : ITieDraws
	{
		#region Fields
		private class Rule
		{
			public ConstraintType enumType;
			public int iAtt1, iAtt2, iLevel1, iLevel2;
			public ConstraintComparator enumComparator;
		}

		private List<Rule> lstRules = new List<Rule>();
		#endregion

		#region ITieDraws Members
		public void AddLevelConstraint(short iAttribute, short iPreferred, short iOther)
		{
			lstRules.Add(new Rule { enumType = ConstraintType.Level, iAtt1 = iAttribute, iAtt2 = iAttribute, iLevel1 = iPreferred, iLevel2 = iOther });
		}

		public void AddLinearZeroConstraint(short iAttribute, ConstraintComparator enumComparator)
		{
			lstRules.Add(new Rule { enumType = ConstraintType.LinearZero, iAtt1 = iAttribute, iAtt2 = iAttribute, enumComparator = enumComparator });
		}

		public void AddTwoLinearsConstraint(short iAttribute1, ConstraintComparator enumComparator, short iAttribute2)
		{
			lstRules.Add(new Rule { enumType = ConstraintType.TwoLinears, iAtt1 = iAttribute1, iAtt2 = iAttribute2, enumComparator = enumComparator });
		}

		/// <summary>
		/// Returns false with the reason in bstrResults on a bad file, a constraint outside the .hbu
		/// header, or a cancel (no output is left then).
		/// </summary>
		public bool DoTieDraws(string bstrHbu, string bstrDra, IProgressWindow progress, ref string bstrResults)
		{
			if (progress != null) progress.ShowProgress("Tie Draws");
			try
			{
				int iCount;
				int[] aiOffsets = ReadOffsets(bstrHbu, out iCount);
				foreach (Rule rule in lstRules)
				{
					foreach (int iAtt in new int[] { rule.iAtt1, rule.iAtt2 })
						if (iAtt < 0 || iAtt >= aiOffsets.Length - 1)
							throw new Exception(string.Format("A constraint names attribute {0}, which is not in the utility file.", iAtt + 1));
					foreach (int iLevel in new int[] { rule.iLevel1, rule.iLevel2 })
						if (iLevel < 0 || iLevel >= aiOffsets[rule.iAtt1 + 1] - aiOffsets[rule.iAtt1])
							throw new Exception(string.Format("A constraint names level {0} of attribute {1}, which is not in the utility file.", iLevel + 1, rule.iAtt1 + 1));
				}

				string[] astrLines = File.ReadAllLines(bstrDra);
				StringBuilder bldrOut = new StringBuilder();
				int iDraws = 0, iTied = 0;
				for (int iLine = 0; iLine < astrLines.Length; iLine++)
				{
					string[] astrFields = astrLines[iLine].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (astrFields.Length == 0) continue;
					if (astrFields.Length - 1 != iCount)
						throw new Exception(string.Format("Line {0} of the draws file (respondent {1}) holds {2} utilities where the utility file gives {3}.", iLine + 1, astrFields[0], astrFields.Length - 1, iCount));
					double[] adDraw = new double[iCount];
					for (int i = 0; i < iCount; i++)
						if (!double.TryParse(astrFields[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out adDraw[i]))
							throw new Exception(string.Format("Line {0} of the draws file (respondent {1}): '{2}' is not a number.", iLine + 1, astrFields[0], astrFields[i + 1]));

					foreach (Rule rule in lstRules) iTied += Apply(rule, aiOffsets, adDraw);
					iDraws++;

					bldrOut.Append(astrFields[0]);
					foreach (double dValue in adDraw) bldrOut.Append(" ").Append(dValue.ToString("R", CultureInfo.InvariantCulture));
					bldrOut.AppendLine();

					if (progress != null)
					{
						progress.AddMessage(string.Format("Tying draw {0} (respondent {1})", iDraws, astrFields[0]), (double)(iLine + 1) / astrLines.Length);
						if (progress.PumpCheckIsCanceled())
						{
							bstrResults = "Tie draws was canceled; no file was written.";
							return false;
						}
					}
				}

				string strOut = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(bstrDra)), Path.GetFileNameWithoutExtension(bstrDra) + "_tied.dra");
				File.WriteAllText(strOut, bldrOut.ToString(), Encoding.ASCII);
				bstrResults = string.Format("Tied draws written to '{0}'.\n{1} draws read, {2} values tied.", strOut, iDraws, iTied);
				return true;
			}
			catch (Exception e)
			{
				bstrResults = e.Message;
				return false;
			}
			finally
			{
				if (progress != null) progress.HideProgress();
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Returns where each attribute's utilities start (one entry more than there are
		/// attributes), and the count of utilities a draw must hold.
		/// </summary>
		private static int[] ReadOffsets(string strHbu, out int iCount)
		{
			int iAtts = 0, iMin = 0, iMax = 0;
			int[] aiLevels = null, aiPairs = null;
			ENUM_LEGACY_FILE_ATT_CODING[] aenumCodings = null;
			string[] astrLabels = null;
			bool bNone = false;
			IUtilityFile filHbu = new CoUtilityFileClass();
			filHbu.OpenRead(strHbu);
			try
			{
				filHbu.ReadHeader(ref iAtts, ref aiLevels, ref aenumCodings, ref aiPairs, ref astrLabels, ref bNone, ref iMin, ref iMax);
			}
			finally
			{
				filHbu.Close();
			}

			int[] aiOffsets = new int[iAtts + 1];
			for (int a = 0; a < iAtts; a++)
			{
				if (aenumCodings[a] != ENUM_LEGACY_FILE_ATT_CODING.ENUM_LEGACY_FILE_ATT_CODING_PARTWORTH) aiLevels[a] = 1;
				aiOffsets[a + 1] = aiOffsets[a] + aiLevels[a];
			}
			iCount = aiOffsets[iAtts] + (bNone ? 1 : 0);
			for (int i = 0; i + 1 < aiPairs.Length; i += 2) iCount += aiLevels[aiPairs[i]] * aiLevels[aiPairs[i + 1]];
			return aiOffsets;
		}

		/// <summary>
		/// Ties one constraint in one draw; returns how many values it changed.
		/// </summary>
		private static int Apply(Rule rule, int[] aiOffsets, double[] adDraw)
		{
			int iFirst = aiOffsets[rule.iAtt1] + rule.iLevel1;
			int iSecond = aiOffsets[rule.iAtt2] + rule.iLevel2;
			bool bGreater = rule.enumComparator == ConstraintComparator.GreaterThan;
			switch (rule.enumType)
			{
				case ConstraintType.LinearZero:
					if (bGreater ? adDraw[iFirst] < 0 : adDraw[iFirst] > 0)
					{
						adDraw[iFirst] = 0;
						return 1;
					}
					return 0;
				case ConstraintType.Level:
					bGreater = true;
					break;
			}
			if (bGreater ? adDraw[iFirst] >= adDraw[iSecond] : adDraw[iFirst] <= adDraw[iSecond]) return 0;
			double dMean = (adDraw[iFirst] + adDraw[iSecond]) / 2;
			adDraw[iFirst] = dMean;
			adDraw[iSecond] = dMean;
			return 2;
		}
		#endregion
	}
}
