/*
 * Writes single-CSV data sets to temporary files and reads them through CBCData with the SingleCSV
 * layout, or directly through CSVChoiceFile. Each row holds respondent, task and concept, then one
 * level per attribute, then that concept's response. A change of respondent or task number in the
 * first columns starts a new respondent or task. The checks cover the tasks and responses read,
 * none detection, attribute tables, the culture used for parsing, and messages that carry the
 * failing line number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Data.CBC;
using BRASATEC.Data.ConjointAttributes;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// A single-CSV data set read through CBCData (SingleCSV) and CSVChoiceFile.
	/// </summary>
	public class SingleCsvTests
	{
		// Respondent 1: 2 tasks of 2 concepts; respondent 2: 1 task. Price holds fractional values.
		private const string Rows =
			"1,1,1,1,2.5,60\n1,1,2,2,3.5,40\n1,2,1,3,2.5,100\n1,2,2,1,3.5,0\n2,1,1,2,2.5,30\n2,1,2,3,3.5,70\n";
		/// <summary>
		/// Optional label row: the columns between Concept and the last one name the attributes,
		/// which here are Brand and Price.
		/// </summary>
		private const string Labels = "RespID,Task,Concept,Brand,Price,Points\n";

		/// <summary>
		/// Writes the text to a fresh temporary directory and sets layout, path and none option. No
		/// response type is set.
		/// </summary>
		private static CBCData NewData(string strText, ChoiceTaskNoneOption enumNone)
		{
			CBCData data = new CBCData();
			data.ApplicationSettings = TestSupport.Settings;
			data.SetFileType(CBCDataFileTypes.SingleCSV);
			data.SetDataFile(TestSupport.WriteFile(TestSupport.TempDir(), "data.csv", strText));
			data.SetNoneOption(enumNone);
			return data;
		}

		[Fact]
		public void RespondentsTasksConceptsAndResponsesAreRead()
		{
			// A blank line between respondents, and one at the end, ends a respondent.
			CBCData data = NewData(Labels + Rows.Replace("\n2,1,1", "\n\n2,1,1") + "\n", ChoiceTaskNoneOption.NotPresent);
			// The SingleCSV layout reports PerConcept without one being set.
			Assert.Equal(ChoiceTaskResponseType.PerConcept, data.GetResponseType());
			List<CBCRespondent> lstResp = TestSupport.ReadAll(data);

			Assert.Equal(2, lstResp.Count);
			Assert.Equal("1", lstResp[0].RespondentID);
			Assert.Equal(2, lstResp[0].NumTasks);
			// Each concept row holds its Brand and Price levels, and each response is taken from
			// the row's last column.
			Assert.Equal(new double[,] { { 1, 2.5 }, { 2, 3.5 } }, lstResp[0].Tasks[0].Concepts);
			Assert.Equal(new double[] { 60, 40 }, lstResp[0].Tasks[0].Responses);
			Assert.Equal(new double[,] { { 3, 2.5 }, { 1, 3.5 } }, lstResp[0].Tasks[1].Concepts);
			Assert.Equal(new double[] { 100, 0 }, lstResp[0].Tasks[1].Responses);
			Assert.Equal("2", lstResp[1].RespondentID);
			Assert.Equal(1, lstResp[1].NumTasks);
			Assert.Equal(new double[] { 30, 70 }, lstResp[1].Tasks[0].Responses);
			Assert.Equal(ChoiceTaskNoneOption.NotPresent, lstResp[1].NoneOption);

			// The locale handed in, not the thread's culture, reads the numbers.
			string strGerman = TestSupport.WriteFile(TestSupport.TempDir(), "de.csv", "1;1;1;1;2,5;60\n");
			CultureInfo cultureWas = CultureInfo.CurrentCulture;
			// The thread culture is switched to invariant so that only the passed culture can make
			// the read succeed; the finally block restores the previous culture.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				using (CSVChoiceFile file = CSVChoiceFile.OpenFile(strGerman, ChoiceTaskNoneOption.NotPresent, new CultureInfo("de-DE")))
				{
					CBCRespondent resp;
					Assert.True(file.ReadNextRespondent(out resp));
					Assert.Equal(new double[,] { { 1, 2.5 } }, resp.Tasks[0].Concepts);
				}
			}
			finally
			{
				CultureInfo.CurrentCulture = cultureWas;
			}
		}

		[Fact]
		public void WithoutLabelRowTheFirstLineIsData()
		{
			// With no label row, the first line "1,1,1,1,2.5,60" is read as data: concept 1 with
			// Brand 1 and 60 points.
			CBCData data = NewData(Rows, ChoiceTaskNoneOption.Present);
			List<CBCRespondent> lstResp = TestSupport.ReadAll(data);

			Assert.Equal(2, lstResp.Count);
			Assert.Equal(2, lstResp[0].Tasks[0].NumConcepts);
			Assert.Equal(1.0, lstResp[0].Tasks[0][0, 0]);
			Assert.Equal(60.0, lstResp[0].Tasks[0].Responses[0]);
			Assert.Equal(ChoiceTaskNoneOption.Present, lstResp[0].NoneOption);

			// The labels come only from a label row.
			int[] aiLevels = null;
			AttributeCodingMethod[] aenumCodings = null;
			// Starting from a non-null array shows that the call sets the labels to null, rather
			// than leaving them unchanged, when the file has no label row.
			string[] astrLabels = new string[] { "x" };
			CSVChoiceFile.BuildAttributeTable(data.DataFile, CultureInfo.InvariantCulture, ref aiLevels, ref aenumCodings, ref astrLabels);
			Assert.Null(astrLabels);
		}

		[Fact]
		public void QuickNoneOptionLooksForAnAllZeroConceptInTheFirstTask()
		{
			string strDir = TestSupport.TempDir();
			// In none.csv the second concept of the first task has levels 0 and 0, which marks a
			// none.
			string strNone = TestSupport.WriteFile(strDir, "none.csv", Labels + "1,1,1,1,2,50\n1,1,2,0,0,50\n");
			string strPlain = TestSupport.WriteFile(strDir, "plain.csv", Rows);

			Assert.Equal(ChoiceTaskNoneOption.Present, CSVChoiceFile.GetQuickNoneOption(strNone, CultureInfo.InvariantCulture));
			Assert.Equal(ChoiceTaskNoneOption.NotPresent, CSVChoiceFile.GetQuickNoneOption(strPlain, CultureInfo.InvariantCulture));
			// A missing file gives NotPresent rather than an exception.
			Assert.Equal(ChoiceTaskNoneOption.NotPresent, CSVChoiceFile.GetQuickNoneOption(strDir + "/missing.csv", CultureInfo.InvariantCulture));
		}

		[Fact]
		public void AttributeTableGivesLevelsCodingsAndLabels()
		{
			string strDir = TestSupport.TempDir();
			int[] aiLevels = null;
			AttributeCodingMethod[] aenumCodings = null;
			string[] astrLabels = null;

			// Whole levels give the largest level; a fractional value makes the attribute continuous.
			CSVChoiceFile.BuildAttributeTable(TestSupport.WriteFile(strDir, "a.csv", Labels + Rows), CultureInfo.InvariantCulture,
				ref aiLevels, ref aenumCodings, ref astrLabels);
			Assert.Equal(new string[] { "Brand", "Price" }, astrLabels);
			Assert.Equal(new int[] { 3, 0 }, aiLevels);
			Assert.Equal(new AttributeCodingMethod[] { AttributeCodingMethod.Unspecified, AttributeCodingMethod.Continuous }, aenumCodings);

			// When every attribute holds only 0 and 1, all are taken as continuous.
			CSVChoiceFile.BuildAttributeTable(TestSupport.WriteFile(strDir, "b.csv", "1,1,1,1,0,5\n1,1,2,0,1,5\n"), CultureInfo.InvariantCulture,
				ref aiLevels, ref aenumCodings, ref astrLabels);
			Assert.Equal(new int[] { 1, 1 }, aiLevels);
			Assert.Equal(new AttributeCodingMethod[] { AttributeCodingMethod.Continuous, AttributeCodingMethod.Continuous }, aenumCodings);
		}

		[Fact]
		public void BadLinesAreReportedWithTheirLineNumber()
		{
			// A value that is not a number, on line 3 (the label row is line 1).
			CBCData data = NewData(Labels + "1,1,1,1,2,60\n1,1,2,x,3,40\n", ChoiceTaskNoneOption.NotPresent);
			Exception ex = Assert.Throws<Exception>(() => TestSupport.ReadAll(data));
			Assert.Contains("on line 3:", ex.Message);
			Assert.Contains("There was an error parsing a line.", ex.Message);

			// Too few values, on line 3 of a file without labels.
			data = NewData("1,1,1,1,2,60\n1,1,2,2,3,40\n2,1,1,5\n", ChoiceTaskNoneOption.NotPresent);
			ex = Assert.Throws<Exception>(() => TestSupport.ReadAll(data));
			Assert.Contains("on line 3:", ex.Message);
			Assert.Contains("There are not enough tokens to create a task.", ex.Message);

			// Per-concept answers leave no room for a dual-response none.
			data = NewData(Rows, ChoiceTaskNoneOption.DualResponse);
			ex = Assert.Throws<Exception>(() => data.OpenDataFile());
			Assert.Contains("Dual none responses cannot be used", ex.Message);
		}
	}
}
