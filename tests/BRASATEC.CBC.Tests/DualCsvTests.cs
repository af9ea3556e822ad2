/*
 * Builds a CBCData with the DualCSV layout from a design file and a response file, both written to
 * a fresh temporary directory, and reads it back through TestSupport.ReadAll. Design rows hold
 * version, task and concept, then one level per attribute. Response rows hold respondent ID and
 * version, then the answers for that version's tasks. The static helpers DesignHasNoneOption,
 * BuildAttributeTable and BuildTaskList of DualCSVChoiceFile are also checked against the same
 * design files.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Data.CBC;
using BRASATEC.Data.ConjointAttributes;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// A design file and a response file read through CBCData with the DualCSV layout.
	/// </summary>
	public class DualCsvTests
	{
		// Version 1: 2 tasks of 2 concepts; version 2: 3 tasks of 3 concepts.
		private const string DesignTwoVersions =
			"Version,Task,Concept,Brand,Price\n" +
			"1,1,1,1,2\n1,1,2,2,1\n1,2,1,3,3\n1,2,2,1,1\n" +
			"2,1,1,2,2\n2,1,2,3,1\n2,1,3,1,3\n2,2,1,1,2\n2,2,2,2,3\n2,2,3,3,1\n2,3,1,1,1\n2,3,2,2,2\n2,3,3,3,3\n";

		/// <summary>
		/// Writes both files and sets layout, file paths, response type and none option on the
		/// study through its setters. An empty response string gives an empty response file.
		/// </summary>
		private static CBCData NewData(string strDesign, string strResponses, ChoiceTaskResponseType enumResp, ChoiceTaskNoneOption enumNone)
		{
			string strDir = TestSupport.TempDir();
			CBCData data = new CBCData();
			data.ApplicationSettings = TestSupport.Settings;
			data.SetFileType(CBCDataFileTypes.DualCSV);
			data.SetDataFile(TestSupport.WriteFile(strDir, "design.csv", strDesign));
			data.SetRespondentFile(TestSupport.WriteFile(strDir, "responses.csv", strResponses));
			data.SetResponseType(enumResp);
			data.SetNoneOption(enumNone);
			return data;
		}

		[Fact]
		public void DiscreteChoiceGivesEachRespondentItsVersion()
		{
			// The header row of the response file is skipped. Respondent 101 is on version 1, so
			// it gets two choices; respondent 102 is on version 2, so it gets three.
			CBCData data = NewData(DesignTwoVersions, "RespID,Version,T1,T2,T3\n101,1,2,1\n102,2,3,1,2\n",
				ChoiceTaskResponseType.PerTask, ChoiceTaskNoneOption.NotPresent);
			List<CBCRespondent> lstResp = TestSupport.ReadAll(data);

			Assert.Equal(2, lstResp.Count);
			Assert.Equal("101", lstResp[0].RespondentID);
			Assert.Equal(2, lstResp[0].NumTasks);
			// A choice of concept 2 in a two-concept task becomes the indicator {0, 1}.
			Assert.Equal(new double[] { 0, 1 }, lstResp[0].Tasks[0].Responses);
			// Version 1, task 2, concept 1 has Brand 3.
			Assert.Equal(3.0, lstResp[0].Tasks[1][0, 0]);

			ChoiceTask task = lstResp[1].Tasks[0];
			Assert.Equal(3, lstResp[1].NumTasks);
			Assert.Equal(3, task.NumConcepts);
			// Version 2, task 1: each concept row holds its Brand and Price levels, in design
			// order.
			Assert.Equal(new double[,] { { 2, 2 }, { 3, 1 }, { 1, 3 } }, task.Concepts);
			Assert.Equal(new double[] { 0, 0, 1 }, task.Responses);
			Assert.Equal(new double[] { 0, 1, 0 }, lstResp[1].Tasks[2].Responses);
			Assert.Equal(ChoiceTaskNoneOption.NotPresent, task.NoneOption);

			// Closing and then disposing closes the response file once.
			using (DualCSVChoiceFile file = DualCSVChoiceFile.OpenFile(data.DataFile, data.GetRespondentFile(), ChoiceTaskResponseType.PerTask,
				ChoiceTaskNoneOption.NotPresent, TestSupport.Settings.CurrentCulture))
				file.Close();
		}

		[Fact]
		public void DualResponseCodesFollowEachChoice()
		{
			string strDesign = "1,1,1,1,2\n1,1,2,2,1\n1,2,1,2,2\n1,2,2,1,1\n1,3,1,1,1\n1,3,2,2,2\n";
			// With DualResponse each task takes two values: the choice, then the follow-up code.
			// The pairs here are (1,1), (2,2) and (1,0) across the three tasks.
			CBCData data = NewData(strDesign, "7,1,1,1,2,2,1,0\n", ChoiceTaskResponseType.PerTask, ChoiceTaskNoneOption.DualResponse);
			ChoiceTask[] aoTasks = TestSupport.ReadAll(data)[0].Tasks;

			Assert.Equal(new double[] { 1, 0 }, aoTasks[0].Responses);
			Assert.Equal(new double[] { 0, 1 }, aoTasks[1].Responses);
			// Follow-up code 1 reads as WouldBuy, 2 as WouldNotBuy and 0 as Missing.
			Assert.Equal(DualNoneResponse.WouldBuy, aoTasks[0].DualResponseChoice);
			Assert.Equal(DualNoneResponse.WouldNotBuy, aoTasks[1].DualResponseChoice);
			Assert.Equal(DualNoneResponse.Missing, aoTasks[2].DualResponseChoice);
			Assert.Equal(ChoiceTaskNoneOption.DualResponse, aoTasks[2].NoneOption);
		}

		[Fact]
		public void ChipAllocationFillsEachTasksConstructedNone()
		{
			string strDesign = "1,1,1,1,2\n1,1,2,2,1\n1,2,1,2,2\n1,2,2,1,1\n1,3,1,1,1\n1,3,2,2,2\n";
			// Under Present with PerConcept, each task takes one value per design concept plus one
			// for a constructed none: three tasks times three values.
			CBCData data = NewData(strDesign, "5,1,10,20,70,30,40,30,0,100,0\n", ChoiceTaskResponseType.PerConcept, ChoiceTaskNoneOption.Present);
			ChoiceTask[] aoTasks = TestSupport.ReadAll(data)[0].Tasks;

			Assert.Equal(new double[] { 10, 20, 70 }, aoTasks[0].Responses);
			Assert.Equal(new double[] { 30, 40, 30 }, aoTasks[1].Responses);
			Assert.Equal(new double[] { 0, 100, 0 }, aoTasks[2].Responses);
			// The constructed none is appended as a third concept whose levels are all zero.
			Assert.Equal(new double[,] { { 2, 2 }, { 1, 1 }, { 0, 0 } }, aoTasks[1].Concepts);
			Assert.Equal(ChoiceTaskNoneOption.Present, aoTasks[1].NoneOption);
		}

		[Fact]
		public void NoneConceptInTheDesignIsPresentAndNotConstructed()
		{
			// Each task's second concept has all-zero levels, which the design check treats as a
			// none concept.
			string strDesign = "1,1,1,1,2\n1,1,2,0,0\n1,2,1,2,1\n1,2,2,0,0\n";
			CBCData data = NewData(strDesign, "5,1,60,40,0,100\n", ChoiceTaskResponseType.PerConcept, ChoiceTaskNoneOption.NotPresent);

			Assert.True(DualCSVChoiceFile.DesignHasNoneOption(data.DataFile, TestSupport.Settings.CurrentCulture));
			// The none in the design overrides the NotPresent stored in the study.
			Assert.Equal(ChoiceTaskNoneOption.Present, data.GetNoneOption());
			ChoiceTask[] aoTasks = TestSupport.ReadAll(data)[0].Tasks;
			// No concept is added, so each task keeps its two design concepts and takes two
			// responses.
			Assert.Equal(2, aoTasks[1].NumConcepts);
			Assert.Equal(new double[] { 0, 100 }, aoTasks[1].Responses);
			Assert.Equal(ChoiceTaskNoneOption.Present, aoTasks[1].NoneOption);
			Assert.False(DualCSVChoiceFile.DesignHasNoneOption(NewData(DesignTwoVersions, "", ChoiceTaskResponseType.PerTask,
				ChoiceTaskNoneOption.NotPresent).DataFile, TestSupport.Settings.CurrentCulture));
		}

		[Theory]
		[InlineData("101,3,1,1", "Respondent 101 has an invalid version (3)")]
		[InlineData("101,1,1", "The number of responses is not equal to the expected number")]
		[InlineData("101,1,1,3", "Invalid response")]
		[InlineData("101,1,1,x", "'x' is not a number")]
		public void BadResponseRowsAreReported(string strRow, string strMessage)
		{
			// Every case shares the valid row 102 on version 1, then one bad row. The exception
			// message must name the response file as well as the fault.
			CBCData data = NewData(DesignTwoVersions, "102,1,1,1\n" + strRow + "\n", ChoiceTaskResponseType.PerTask, ChoiceTaskNoneOption.NotPresent);
			Exception ex = Assert.ThrowsAny<Exception>(() => TestSupport.ReadAll(data));
			Assert.Contains("responses.csv", ex.Message);
			Assert.Contains(strMessage, ex.Message);
		}

		[Fact]
		public void AttributeTableAndTaskListComeFromTheDesign()
		{
			// One fractional Price turns that attribute linear with zero levels. Brand, with whole
			// levels up to 3, stays categorical with 3 levels.
			CBCData data = NewData(DesignTwoVersions.Replace("2,3,3,3,3", "2,3,3,3,2.5"), "", ChoiceTaskResponseType.PerTask, ChoiceTaskNoneOption.NotPresent);
			int[] aiLevels = null;
			AttributeCodingMethod[] aenumCodings = null;
			string[] astrLabels = null;
			DualCSVChoiceFile.BuildAttributeTable(data.DataFile, TestSupport.Settings.CurrentCulture, ref aiLevels, ref aenumCodings, ref astrLabels);

			Assert.Equal(new[] { "Brand", "Price" }, astrLabels);
			Assert.Equal(new[] { 3, 0 }, aiLevels);
			Assert.Equal(new[] { AttributeCodingMethod.Categorical, AttributeCodingMethod.Linear }, aenumCodings);

			CBCData.ChoiceTaskListItem[] aoTasks = null;
			// The design numbers tasks 1 to 3 across its versions, and the list holds three
			// entries.
			DualCSVChoiceFile.BuildTaskList(data.DataFile, TestSupport.Settings.CurrentCulture, ref aoTasks);
			Assert.Equal(3, aoTasks.Length);
		}
	}
}
