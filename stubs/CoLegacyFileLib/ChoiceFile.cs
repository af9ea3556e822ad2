/*
 * Stands in for the choice-file reader of the CoLegacyFileLib COM component, which cannot be had
 * here. It reads CHO and CHS files one respondent at a time, forward only. Layout, one record per
 * respondent, numbers separated by white space (invariant culture):
 *
 * <respondent number> <count of extra values> <attributes> <tasks> <none: 0 absent, 1 none concept, 2 dual-response none>
 * <the extra (demographic) values>                  an empty line when the count is 0
 * for each task:
 * <concepts shown>
 * <levels of concept 1, one per attribute>
 * ...
 * CHO answer line: <chosen concept, from 1; 0 = no answer; concepts + 1 = none when none is 1> <response time> [<dual-response answer: 0 missing, 1 would buy, 2 would not buy> when none is 2]
 * CHS answer line: <points for each concept, then for the none concept when none is 1> <response time>
 *
 * SetConstantSumData(true) reads the CHS answer line, otherwise the CHO one. Each task is handed out
 * with its levels as one flat concept-major array and one response per concept (CHO: 1 for the
 * chosen concept, 0 for the others; CHS: the points); when none is 1 an all-zero concept is appended
 * for the none alternative, with its response.
 */
using System;

namespace CoLegacyFileLib
{
	#region Enums
	public enum ENUM_LEGACY_NONE_OPTION
	{
		LEGACY_NONE_OPTION_NOT_PRESENT = 0,
		LEGACY_NONE_OPTION_PRESENT = 1,
		LEGACY_NONE_OPTION_DUAL_RESPONSE = 2,
	}

	public enum ENUM_LEGACY_DUAL_NONE_RESPONSE
	{
		LEGACY_DUAL_NONE_RESPONSE_MISSING = 0,
		LEGACY_DUAL_NONE_RESPONSE_WOULD_NOT_BUY = 2,
		LEGACY_DUAL_NONE_RESPONSE_WOULD_BUY = 1,
	}
	#endregion

	public interface IChoiceFile
	{
		void OpenRead(string bstrFile);
		void SetConstantSumData(bool bConstantSum);
		void SeekToBegin();
		bool ReadNextRespondent(ref int iId, ref double[] adDemographics, ref int iTasks, ref int iAttributes);
		ENUM_LEGACY_NONE_OPTION GetNoneOption();
		void GetTask(int iTask, ref int iConcepts, ref int iAttributes, ref double[] adLevels, ref double[] adResponses,
			ref ENUM_LEGACY_DUAL_NONE_RESPONSE enumDual, ref int iColIndex, ref int iChoiceIndex);
		void Close();
	}

	public class CoChoiceFileClass : IChoiceFile
	{
		#region Fields
		private class TaskRecord
		{
			public int iConcepts;
			public double[] adLevels;
			public double[] adResponses;
			public ENUM_LEGACY_DUAL_NONE_RESPONSE enumDual;
			public int iColIndex;
			public int iChoiceIndex;
		}

		private LegacyTextReader rdrFile;
		private bool bConstantSum;
		private int iAttributes;
		private ENUM_LEGACY_NONE_OPTION enumNone;
		private TaskRecord[] aoTasks = new TaskRecord[0];
		#endregion

		#region IChoiceFile Members
		public void OpenRead(string bstrFile)
		{
			rdrFile = new LegacyTextReader(bstrFile);
		}

		public void SetConstantSumData(bool bConstantSum)
		{
			this.bConstantSum = bConstantSum;
		}

		public void SeekToBegin()
		{
			rdrFile.Rewind();
		}

		/// <summary>
		/// Reads the whole record of the next respondent; false at the end of the file.
		/// </summary>
		public bool ReadNextRespondent(ref int iId, ref double[] adDemographics, ref int iTasks, ref int iAttributes)
		{
			if (!rdrFile.StartRecord()) return false;

			int iRespondent = rdrFile.Whole("the respondent number");
			rdrFile.Respondent = iRespondent.ToString();
			int iExtras = rdrFile.Whole("the count of extra values");
			int iAtts = rdrFile.Whole("the count of attributes");
			int iNumTasks = rdrFile.Whole("the count of tasks");
			int iNone = rdrFile.Whole("the none option");
			if (iNone < 0 || iNone > 2) throw rdrFile.Error("the none option {0} is not 0, 1 or 2", iNone);

			rdrFile.StartLine("the extra values");
			double[] adExtras = new double[iExtras];
			for (int i = 0; i < iExtras; i++) adExtras[i] = rdrFile.Number("an extra value");

			TaskRecord[] aoRead = new TaskRecord[iNumTasks];
			int iColumn = 0;
			for (int t = 0; t < iNumTasks; t++)
			{
				aoRead[t] = ReadTask(t + 1, iAtts, iNone, iColumn);
				iColumn += aoRead[t].iConcepts;
			}

			iId = iRespondent;
			adDemographics = adExtras;
			iTasks = iNumTasks;
			iAttributes = iAtts;
			this.iAttributes = iAtts;
			enumNone = (ENUM_LEGACY_NONE_OPTION)iNone;
			aoTasks = aoRead;
			return true;
		}

		public ENUM_LEGACY_NONE_OPTION GetNoneOption()
		{
			return enumNone;
		}

		/// <summary>
		/// iColIndex is the position of the task's first concept among all the respondent's concepts.
		/// iChoiceIndex is the chosen concept from 1 (0 = no answer); for CHS, the concept given the most points.
		/// </summary>
		public void GetTask(int iTask, ref int iConcepts, ref int iAttributes, ref double[] adLevels, ref double[] adResponses,
			ref ENUM_LEGACY_DUAL_NONE_RESPONSE enumDual, ref int iColIndex, ref int iChoiceIndex)
		{
			TaskRecord task = aoTasks[iTask];
			iConcepts = task.iConcepts;
			iAttributes = this.iAttributes;
			adLevels = (double[])task.adLevels.Clone();
			adResponses = (double[])task.adResponses.Clone();
			enumDual = task.enumDual;
			iColIndex = task.iColIndex;
			iChoiceIndex = task.iChoiceIndex;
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

		#region Helpers
		private TaskRecord ReadTask(int iTaskNumber, int iAtts, int iNone, int iColumn)
		{
			string strTask = string.Format("task {0}", iTaskNumber);
			TaskRecord task = new TaskRecord();
			task.iColIndex = iColumn;

			rdrFile.StartLine("the concept count of " + strTask);
			int iShown = rdrFile.Whole("the concept count of " + strTask);
			task.iConcepts = iShown + (iNone == 1 ? 1 : 0);
			task.adLevels = new double[task.iConcepts * iAtts];
			for (int c = 0; c < iShown; c++)
			{
				rdrFile.StartLine(string.Format("concept {0} of {1}", c + 1, strTask));
				for (int a = 0; a < iAtts; a++) task.adLevels[c * iAtts + a] = rdrFile.Number("a level of " + strTask);
			}

			rdrFile.StartLine("the answer line of " + strTask);
			task.adResponses = new double[task.iConcepts];
			if (bConstantSum)
			{
				double dMost = 0;
				for (int c = 0; c < task.iConcepts; c++)
				{
					task.adResponses[c] = rdrFile.Number("the points of " + strTask);
					if (task.adResponses[c] > dMost)
					{
						dMost = task.adResponses[c];
						task.iChoiceIndex = c + 1;
					}
				}
				rdrFile.Number("the response time of " + strTask);
			}
			else
			{
				task.iChoiceIndex = rdrFile.Whole("the choice of " + strTask);
				if (task.iChoiceIndex < 0 || task.iChoiceIndex > task.iConcepts)
					throw rdrFile.Error("the choice {0} of {1} is outside 0..{2}", task.iChoiceIndex, strTask, task.iConcepts);
				if (task.iChoiceIndex > 0) task.adResponses[task.iChoiceIndex - 1] = 1;
				rdrFile.Number("the response time of " + strTask);
				if (iNone == 2)
				{
					int iDual = rdrFile.Whole("the dual-response answer of " + strTask);
					if (iDual < 0 || iDual > 2) throw rdrFile.Error("the dual-response answer {0} of {1} is not 0, 1 or 2", iDual, strTask);
					task.enumDual = (ENUM_LEGACY_DUAL_NONE_RESPONSE)iDual;
				}
			}
			return task;
		}
		#endregion
	}
}
