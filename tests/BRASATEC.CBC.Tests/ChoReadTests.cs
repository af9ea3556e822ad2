/*
 * Tests how CHO and CHS text is read through CBCData with the LegacyCho file type, how the static
 * LegacyChoFile builders work, and how the summary text is made. Each test writes one of the
 * shared texts to a fresh temp file through Open and runs inside TestSupport.RunSta. Respondents
 * are read with TestSupport.ReadAll, or by calling OpenDataFile, ReadNextRespondent and
 * CloseDataFile in that order. Cho and Dual are internal because the converter tests reuse them.
 */
using System.Collections.Generic;
using BRASATEC.Data.CBC;
using BRASATEC.Data.ConjointAttributes;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// A CHO or CHS data set read through CBCData (LegacyCho) and LegacyChoFile, and summarised.
	/// </summary>
	public class ChoReadTests
	{
		// 101: 2 extra values, 3 attributes, 2 tasks of 3 concepts (the second answered none).
		// 102: 2 extra values, 1 task of 2 concepts. Both with a none concept.
		internal const string Cho =
			"101 2 3 2 1\n5 1\n3\n1 2 1\n2 1 2\n3 3 1\n2 12\n3\n2 2 2\n1 3 3\n3 1 2\n4 9\n" +
			"102 2 3 1 1\n7 0\n2\n3 1 2\n1 2 1\n1 5\n";

		// 301: dual-response none; task 1 chose concept 1 and would not buy, task 2 has no answer and would buy.
		internal const string Dual = "301 1 2 2 2\n4\n2\n1 2\n2 1\n1 10 2\n2\n2 2\n1 1\n0 8 1\n";

		// 201: chip allocation with a none concept; attribute 2 holds a fractional level.
		private const string Chs = "201 0 2 1 1\n\n2\n1 2\n2 1.5\n60 30 10 8\n";

		/// <summary>
		/// Returns a CBCData that has the test settings and the LegacyCho type and points at
		/// strText, written under strName in a new temp directory, so no two tests share a file.
		/// </summary>
		private static CBCData Open(string strName, string strText)
		{
			CBCData data = new CBCData();
			data.ApplicationSettings = TestSupport.Settings;
			data.SetFileType(CBCDataFileTypes.LegacyCho);
			data.SetDataFile(TestSupport.WriteFile(TestSupport.TempDir(), strName, strText));
			return data;
		}

		[Fact]
		public void ChoRespondentsTasksAndNoneConceptAreRead()
		{
			TestSupport.RunSta(() =>
			{
				CBCData data = Open("study.cho", Cho);
				Assert.Equal(ChoiceTaskNoneOption.Present, data.GetNoneOption());
				Assert.Equal(ChoiceTaskResponseType.PerTask, data.GetResponseType());

				List<CBCRespondent> lstResp = TestSupport.ReadAll(data);
				Assert.Equal(2, lstResp.Count);
				CBCRespondent resp = lstResp[0];
				Assert.Equal("101", resp.RespondentID);
				Assert.Equal(new double[] { 5, 1 }, resp.Demographics);
				Assert.Equal(2, resp.NumTasks);
				ChoiceTask task = resp.Tasks[0];
				Assert.Equal("Task1", task.TaskLabel);
				Assert.Equal(ChoiceTaskNoneOption.Present, task.NoneOption);
				// The file lists 3 concepts, and the present none concept adds a fourth, so the
				// count is 4.
				Assert.Equal(4, task.NumConcepts);
				Assert.Equal(3, task.NumAttributes);
				// The none concept is the appended all-zero fourth row.
				Assert.Equal(new double[,] { { 1, 2, 1 }, { 2, 1, 2 }, { 3, 3, 1 }, { 0, 0, 0 } }, task.Concepts);
				// The answer line "2 12" picks concept 2, so the responses are one-hot at index 1.
				Assert.Equal(new double[] { 0, 1, 0, 0 }, task.Responses);
				// Task 2's answer "4 9" picks concept 4, the none row, which is how a none answer
				// is read.
				Assert.Equal(new double[] { 0, 0, 0, 1 }, resp.Tasks[1].Responses);
				// Respondent 102 has 2 concepts plus the none row, and its answer "1 5" gives {1,
				// 0, 0}.
				Assert.Equal(new double[] { 1, 0, 0 }, lstResp[1].Tasks[0].Responses);
			});
		}

		[Fact]
		public void DualResponseAnswersAreRead()
		{
			TestSupport.RunSta(() =>
			{
				CBCData data = Open("dual.cho", Dual);
				Assert.Equal(ChoiceTaskNoneOption.DualResponse, data.GetNoneOption());
				CBCRespondent resp = TestSupport.ReadAll(data)[0];
				// Under dual response, no none row is appended, so the task keeps its 2 concepts.
				Assert.Equal(2, resp.Tasks[0].NumConcepts);
				Assert.Equal(new double[] { 1, 0 }, resp.Tasks[0].Responses);
				// The third value of the answer line "1 10 2" is 2, and it is read as WouldNotBuy.
				Assert.Equal(DualNoneResponse.WouldNotBuy, resp.Tasks[0].DualResponseChoice);
				// The answer "0 8 1" chooses no concept, so every response is 0, and its final 1
				// is read as WouldBuy.
				Assert.Equal(new double[] { 0, 0 }, resp.Tasks[1].Responses);
				Assert.Equal(DualNoneResponse.WouldBuy, resp.Tasks[1].DualResponseChoice);
			});
		}

		[Fact]
		public void ChsPointsAreThePerConceptResponses()
		{
			TestSupport.RunSta(() =>
			{
				CBCData data = Open("study.chs", Chs);
				Assert.Equal(ChoiceTaskResponseType.PerConcept, data.GetResponseType());
				ChoiceTask task = TestSupport.ReadAll(data)[0].Tasks[0];
				// The fractional level 1.5 is kept as it is, and the none concept still gets a
				// zero row.
				Assert.Equal(new double[,] { { 1, 2 }, { 2, 1.5 }, { 0, 0 } }, task.Concepts);
				// Only the first three points (60, 30, 10) become responses, one per concept
				// including none, and the trailing 8 is not among them.
				Assert.Equal(new double[] { 60, 30, 10 }, task.Responses);
			});
		}

		[Fact]
		public void SummaryCountsRespondentsTasksAndAttributes()
		{
			TestSupport.RunSta(() =>
			{
				// GetSummary is called without reading respondents first: 2 respondents, 2 + 1 = 3
				// tasks, and 3 attributes in every concept.
				string strSummary = Open("study.cho", Cho).GetSummary(null);
				Assert.Contains("Number of respondents: 2", strSummary);
				Assert.Contains("Total number of tasks: 3", strSummary);
				Assert.Contains("Average attributes per concept: 3", strSummary);
			});
		}

		[Fact]
		public void AttributeTableAndTaskListComeFromTheLevelsAndTasks()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strCho = TestSupport.WriteFile(strDir, "study.cho", Cho);
				string strChs = TestSupport.WriteFile(strDir, "study.chs", Chs);
				int[] aiLevels = null;
				AttributeCodingMethod[] aenumCodings = null;

				// Each of the three attributes reaches level 3 in the Cho data, and the test
				// expects part-worth coding for all of them.
				LegacyChoFile.BuildAttributeTable(strCho, ref aiLevels, ref aenumCodings);
				Assert.Equal(new int[] { 3, 3, 3 }, aiLevels);
				Assert.All(aenumCodings, e => Assert.Equal(AttributeCodingMethod.AsPartWorth, e));

				// A fractional level makes its attribute continuous.
				LegacyChoFile.BuildAttributeTable(strChs, ref aiLevels, ref aenumCodings);
				// Attribute 1 uses levels 1 and 2, giving 2. Attribute 2 holds 1.5, so its count
				// is 0 and it is coded Continuous.
				Assert.Equal(new int[] { 2, 0 }, aiLevels);
				Assert.Equal(new[] { AttributeCodingMethod.AsPartWorth, AttributeCodingMethod.Continuous }, aenumCodings);

				CBCData.ChoiceTaskListItem[] aoTasks = null;
				// Respondent 101 has two tasks, and two labels come back, each included and of
				// type Random.
				LegacyChoFile.BuildTaskList(strCho, ref aoTasks);
				Assert.Equal(new[] { "Task1", "Task2" }, System.Array.ConvertAll(aoTasks, t => t.TaskLabel));
				Assert.All(aoTasks, t => Assert.True(t.IncludeTask && t.TaskType == ChoiceTaskType.Random));
			});
		}

		[Fact]
		public void TruncatedRecordFailsNamingTheRespondent()
		{
			TestSupport.RunSta(() =>
			{
				// 102's only task lacks its answer line.
				CBCData data = Open("cut.cho", Cho.Substring(0, Cho.Length - "1 5\n".Length));
				// Reading is driven by hand so that the test can check the first respondent
				// succeeds before the second one throws.
				data.OpenDataFile();
				CBCRespondent resp;
				Assert.True(data.ReadNextRespondent(out resp));
				// Respondent 102's record ends early, and the exception message must name it.
				System.Exception ex = Assert.ThrowsAny<System.Exception>(() => data.ReadNextRespondent(out resp));
				Assert.Contains("102", ex.Message);
				data.CloseDataFile();

				// After the failed read, the summary reports the error marked "**Error" together
				// with the respondent id, instead of throwing.
				string strSummary = data.GetSummary(null);
				Assert.Contains("**Error", strSummary);
				Assert.Contains("102", strSummary);
			});
		}
	}
}
