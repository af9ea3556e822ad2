/*
 * Wraps a COM choice-file object to read .cho and .chs files one respondent at a time, turning
 * each record into a CBCRespondent with ChoiceTask entries. Instances come from OpenFile, and the
 * constructor throws unless the current thread is STA; Close or Dispose releases the COM object.
 * The static helpers open their own instance: GetQuickNoneOption reads one respondent,
 * BuildAttributeTable scans all respondents to infer level counts and coding per attribute, and
 * BuildTaskList finds the largest task count. The extension sets the response type, with .chs
 * meaning per-concept.
 */
using System;
using System.Text;
using CoLegacyFileLib;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	public class LegacyChoFile : ICBCDataFile, IDisposable
	{
		/// <summary>
		/// Dialog filter in description|patterns form; CBCData.QueryErrors reads the patterns after
		/// the '|'.
		/// </summary>
		public static readonly string FileFilter = "Choice Data (*.cho;*.chs)|*.cho;*.chs";
		public static readonly string ChoFileFilter = "Choice Data (*.cho)|*.cho";
		public static readonly string ChoFileExtension = ".cho";
		public static readonly string ChsFileExtension = ".chs";

		private string strDataFile;
		/// <summary>
		/// Null means closed; IsOpen, ReadNextRespondent and Dispose rely on that.
		/// </summary>
		private IChoiceFile filData;

		public bool IsOpen
		{
			get { return filData != null; }
		}

		/// <summary>
		/// Protected, so callers go through OpenFile; the apartment check runs before any COM
		/// object is created.
		/// </summary>
		protected LegacyChoFile()
		{
			System.Threading.ApartmentState aptState = System.Threading.Thread.CurrentThread.GetApartmentState();
			if (System.Threading.ApartmentState.STA != aptState)
			{
				throw new System.Exception("The currently running thread model is not STA.  COM operations must be done with the STA thread model.");
			}
		}

		public static LegacyChoFile OpenFile(string strDataFile)
		{
			LegacyChoFile choFile = new LegacyChoFile();
			choFile.strDataFile = strDataFile;
			choFile.filData = new CoChoiceFileClass();
			choFile.filData.OpenRead(choFile.strDataFile);
			// Turns on constant-sum reading only for .chs files, the ones GetResponseType calls
			// PerConcept.
			choFile.filData.SetConstantSumData(GetResponseType(choFile.strDataFile) == ChoiceTaskResponseType.PerConcept);
			return choFile;
		}

		/// <summary>
		/// Expects the file to be open; Dispose is the form that checks for null first.
		/// </summary>
		public void Close()
		{
			filData.Close();
			filData = null;
		}

		public void SeekToBegin()
		{
			filData.SeekToBegin();
		}

		public bool ReadNextRespondent(out CBCRespondent resp)
		{
			// A closed reader reports end of data instead of throwing.
			if (filData == null)
			{
				resp = null;
				return false;
			}

			int iId = 0;
			double[] dDemographics = null;
			int iTasks = 0;
			int iAttributes = 0;

			if (false == filData.ReadNextRespondent(ref iId, ref dDemographics, ref iTasks, ref iAttributes))
			{
				resp = null;
				return false;
			}

			// Read once per respondent and copied to each of its tasks.
			ENUM_LEGACY_NONE_OPTION enumNone = filData.GetNoneOption();

			resp = new CBCRespondent();
			resp.RespondentID = iId.ToString();
			resp.Demographics = dDemographics;

			for (int iTask = 0; iTask < iTasks; iTask++)
			{
				int iCards = 0;
				double[] adLevels = null;
				double[] dResponses = null;
				ENUM_LEGACY_DUAL_NONE_RESPONSE enumDualResp = ENUM_LEGACY_DUAL_NONE_RESPONSE.LEGACY_DUAL_NONE_RESPONSE_MISSING;
				int iColIndex = 0;
				int iChoiceIndex = 0;
				filData.GetTask(iTask, ref iCards, ref iAttributes, ref adLevels, ref dResponses,
					ref enumDualResp, ref iColIndex, ref iChoiceIndex);

				ChoiceTask task = new ChoiceTask();
				// Labels number from 1 by position, so the third task becomes 'Task3'; type and
				// weight are set to Random and 1 for every task.
				task.TaskLabel = string.Format("Task{0}", iTask + 1);
				task.TaskType = ChoiceTaskType.Random;
				task.NoneOption = ConvertNoneOption(enumNone);
				task.TaskWeight = 1;
				task.Concepts = new double[iCards, iAttributes];
				// adLevels is flat, concept by concept: with 3 cards and 4 attributes, concept 1
				// attribute 0 comes from index 4.
				int iIdx = 0;
				for (int z = 0; z < iCards; z++)
				{
					for (int a = 0; a < iAttributes; a++)
					{
						task.Concepts[z, a] = adLevels[iIdx++];
					}
				}
				task.Responses = dResponses;
				task.DualResponseChoice = ConvertDualNoneResponse(enumDualResp);
				resp.AddTask(task);
			}
			return true;
		}

		public string GetSummary(IProgressMeter progress)
		{
			StringBuilder bldrSummary = new StringBuilder();
			bldrSummary.AppendFormat("Analysis of '{0}'", strDataFile);
			bldrSummary.AppendLine();
			try
			{
				if (progress != null)
				{
					progress.EnableVisualProgress(false);
					progress.EnableCancel(true);
					progress.Begin();
				}

				int iRespondents = 0;
				int iTasks = 0;
				int iConcepts = 0;
				int iAttributes = 0;
				int iRespondentsWithTasks = 0;
				// Rewinds first so the summary covers the whole file regardless of earlier reads;
				// the position is left at the end afterwards.
				SeekToBegin();
				{
					CBCRespondent resp = new CBCRespondent();
					while (ReadNextRespondent(out resp))
					{
						iTasks += resp.NumTasks;
						foreach (ChoiceTask tmpTask in resp.Tasks)
						{
							iConcepts += tmpTask.NumConcepts;
						}
						// Only the first task of each respondent adds to the attribute total,
						// which makes the summed figure per respondent with tasks, not per concept.
						if (resp.NumTasks > 0)
						{
							iAttributes += resp.Tasks[0].NumAttributes;
							iRespondentsWithTasks++;
						}
						iRespondents++;

						if ((progress != null) && progress.CheckForCancel())
						{
							break;
						}
					}
				}

				// Checked again so that a cancel during the loop yields only the cancel note
				// instead of partial statistics.
				if ((progress != null) && progress.CheckForCancel())
				{
					bldrSummary.AppendLine("**Canceled.");
				}
				else if (iRespondents == 0)
				{
					bldrSummary.AppendLine("No respondents could be read.  Please check the data file is valid.");
				}
				else
				{
					bldrSummary.AppendFormat("\tNumber of respondents: {0}", iRespondents);
					bldrSummary.AppendLine();

					bldrSummary.AppendFormat("\tTotal number of tasks: {0}", iTasks);
					bldrSummary.AppendLine();

					if (iTasks > 0)
					{
						// Divides by all respondents, including those without tasks; 20 tasks over
						// 4 respondents give 5.
						double dAvgTasksPerResp = ((double)iTasks / (double)(iRespondents));
						bldrSummary.AppendFormat("\tAverage tasks per respondent: {0}", dAvgTasksPerResp);
						bldrSummary.AppendLine();
					}

					if ((iTasks > 0) && (iConcepts > 0))
					{
						// Divides by tasks; 60 concepts over 20 tasks give 3.
						double dAvgNumConceptsPerTask = ((double)iConcepts / (double)(iTasks));
						bldrSummary.AppendFormat("\tAverage concepts per task: {0}", dAvgNumConceptsPerTask);
						bldrSummary.AppendLine();
					}

					if (iAttributes > 0)
					{
						// Divides by respondents with tasks because iAttributes has exactly one
						// entry per such respondent. For example, 10 of them with 5 attributes
						// each give 50/10 = 5.
						double dAvgNumAttributesPerConcept = (double)(iAttributes) / (double)(iRespondentsWithTasks);
						bldrSummary.AppendFormat("\tAverage attributes per concept: {0}", dAvgNumAttributesPerConcept);
						bldrSummary.AppendLine();
					}
				}
			}
			catch (System.Exception e)
			{
				// Read errors are folded into the returned text instead of being thrown.
				bldrSummary.AppendFormat("**Error: The data file could not be read, or the file is not a valid data file.  More Info: {0}", e.Message);
				bldrSummary.AppendLine();
			}
			finally
			{
				if (progress != null)
				{
					progress.End();
				}
			}
			return bldrSummary.ToString();
		}

		#region IDisposable Members

		/// <summary>
		/// Closes only while still open, so it can follow an explicit Close, as in BuildTaskList's
		/// using block.
		/// </summary>
		public void Dispose()
		{
			if (filData != null)
			{
				filData.Close();
				filData = null;
			}
		}

		#endregion

		#region Static Methods
		public static ChoiceTaskResponseType GetResponseType(string strFile)
		{
			// Case-insensitive, so DATA.CHS counts as .chs; any other ending, including none,
			// gives PerTask.
			if (strFile.EndsWith(LegacyChoFile.ChsFileExtension, true, null))
			{
				return ChoiceTaskResponseType.PerConcept;
			}
			else
			{
				return ChoiceTaskResponseType.PerTask;
			}
		}

		/// <summary>
		/// Looks only at the extension, not at the file's contents.
		/// </summary>
		public static bool IsValidChoiceFile(string strFile)
		{
			if (strFile.EndsWith(LegacyChoFile.ChsFileExtension, true, null))
			{
				return true;
			}
			else if (strFile.EndsWith(LegacyChoFile.ChoFileExtension, true, null))
			{
				return true;
			}
			return false;
		}

		public static ChoiceTaskNoneOption GetQuickNoneOption(string strFile)
		{
			try
			{
				if (System.IO.File.Exists(strFile) && LegacyChoFile.IsValidChoiceFile(strFile))
				{
					using (LegacyChoFile choFile = OpenFile(strFile))
					{
						CBCRespondent respTemp = new CBCRespondent();
						// Only the first respondent is read; an empty file leaves respTemp null,
						// and the resulting exception is caught below so NotPresent is returned.
						choFile.ReadNextRespondent(out respTemp);
						return respTemp.NoneOption;
					}
				}
			}
			catch (System.Exception) { } //Ignore, return NotPresent
			return ChoiceTaskNoneOption.NotPresent;
		}

		/// <summary>
		/// Converts a COM none option value to CBCData value.
		/// </summary>
		public static ChoiceTaskNoneOption ConvertNoneOption(ENUM_LEGACY_NONE_OPTION enumLNO)
		{
			switch (enumLNO)
			{
				case ENUM_LEGACY_NONE_OPTION.LEGACY_NONE_OPTION_NOT_PRESENT:
					return ChoiceTaskNoneOption.NotPresent;
				case ENUM_LEGACY_NONE_OPTION.LEGACY_NONE_OPTION_PRESENT:
					return ChoiceTaskNoneOption.Present;
				case ENUM_LEGACY_NONE_OPTION.LEGACY_NONE_OPTION_DUAL_RESPONSE:
					return ChoiceTaskNoneOption.DualResponse;
			}
			// Unrecognised values map to NotPresent.
			return ChoiceTaskNoneOption.NotPresent;
		}


		/// <summary>
		/// Converts a COM dual response value to CBCData value.
		/// </summary>
		public static DualNoneResponse ConvertDualNoneResponse(ENUM_LEGACY_DUAL_NONE_RESPONSE enumLDNR)
		{
			switch (enumLDNR)
			{
				case ENUM_LEGACY_DUAL_NONE_RESPONSE.LEGACY_DUAL_NONE_RESPONSE_MISSING:
					return DualNoneResponse.Missing;
				case ENUM_LEGACY_DUAL_NONE_RESPONSE.LEGACY_DUAL_NONE_RESPONSE_WOULD_NOT_BUY:
					return DualNoneResponse.WouldNotBuy;
				case ENUM_LEGACY_DUAL_NONE_RESPONSE.LEGACY_DUAL_NONE_RESPONSE_WOULD_BUY:
					return DualNoneResponse.WouldBuy;
			}
			// Unrecognised values map to Missing.
			return DualNoneResponse.Missing;
		}

		/// <summary>
		/// Infers, for each attribute, its highest whole-number level code and whether it is
		/// part-worth or continuous, by scanning every concept of every task; the ref arrays stay
		/// null if no respondent has tasks.
		/// </summary>
		public static void BuildAttributeTable(string strFile, ref int[] aiNumLevels, ref ConjointAttributes.AttributeCodingMethod[] aenumCodings)
		{
			int iNumAtts = 0;
			aiNumLevels = null;
			aenumCodings = null;

			using (LegacyChoFile choFile = OpenFile(strFile))
			{
				CBCRespondent resp = null;
				while (choFile.ReadNextRespondent(out resp))
				{
					if (0 == iNumAtts && resp.NumTasks > 0)
					{
						// The attribute count comes from the first task of the first respondent
						// that has tasks.
						iNumAtts = resp.Tasks[0].NumAttributes;
						aiNumLevels = new int[iNumAtts];
						aenumCodings = new ConjointAttributes.AttributeCodingMethod[iNumAtts];
						for (int a = 0; a < iNumAtts; a++)
						{
							aenumCodings[a] = ConjointAttributes.AttributeCodingMethod.AsPartWorth;
						}
					}

					foreach (ChoiceTask task in resp.Tasks)
					{
						for (int iConcept = 0; iConcept < task.NumConcepts; iConcept++)
						{
							for (int iAttr = 0; iAttr < task.NumAttributes; iAttr++)
							{
								// Once an attribute is Continuous it stays so and its values are
								// no longer examined.
								if (aenumCodings[iAttr] != ConjointAttributes.AttributeCodingMethod.Continuous)
								{
									double dData = task.Concepts[iConcept, iAttr];
									// A whole number raises the level count to its value, and any
									// fraction makes the attribute Continuous with a count of 0;
									// values 1, 3, 2 give 3 levels, while 1, 2.5 give Continuous.
									if (0 == dData % 1)
									{
										aiNumLevels[iAttr] = Math.Max(aiNumLevels[iAttr], Convert.ToInt32(dData));
									}
									else
									{
										aenumCodings[iAttr] = ConjointAttributes.AttributeCodingMethod.Continuous;
										aiNumLevels[iAttr] = 0;
									}
								}
							}
						}
					}
				}
			}

			//If every attribute is part-worth coded with at most one level, set all to Continuous
			bool bAllSame = true;
			// For example, attributes whose codes are only 0 or 1 all have counts of at most 1 and
			// become Continuous, while one attribute with a level of 2 keeps every coding as it
			// is.
			for (int i = 0; i < iNumAtts && bAllSame != false; i++)
			{
				if (aiNumLevels[i] > 1 ||
					aenumCodings[i] != ConjointAttributes.AttributeCodingMethod.AsPartWorth)
				{
					bAllSame = false;
				}
			}
			if (bAllSame)
			{
				for (int j = 0; j < iNumAtts; j++)
				{
					aenumCodings[j] = ConjointAttributes.AttributeCodingMethod.Continuous;
				}
			}
		}

		/// <summary>
		/// Makes one entry per task position up to the largest task count of any respondent, all
		/// Random and included; respondents with 10 and 12 tasks give Task1 to Task12.
		/// </summary>
		public static void BuildTaskList(string strFile, ref CBCData.ChoiceTaskListItem[] aoTaskList)
		{
			aoTaskList = null;

			using (LegacyChoFile choFile = LegacyChoFile.OpenFile(strFile))
			{
				int iTasks = 0;
				CBCRespondent resp = null;
				while (choFile.ReadNextRespondent(out resp))
				{
					iTasks = Math.Max(iTasks, resp.NumTasks);
				}
				// Closing here leaves filData null, so the using block's Dispose skips a second
				// close.
				choFile.Close();

				aoTaskList = new CBCData.ChoiceTaskListItem[iTasks];
				for (int j = 0; j < iTasks; j++)
				{
					aoTaskList[j] = new CBCData.ChoiceTaskListItem(string.Format("Task{0}", j + 1), ChoiceTaskType.Random, true);
				}
			}
		}
		#endregion
	}
}
