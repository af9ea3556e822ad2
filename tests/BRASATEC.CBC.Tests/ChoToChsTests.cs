/*
 * Converts a CHO file plus a CSV of points into a CHS file with ChoToChsConverter.Convert. The
 * result is then read back through CBCData as LegacyCho, to check that the points became the
 * per-concept responses. The Convert helper writes both inputs into a new temp directory, runs the
 * converter on an STA thread, and returns its result together with the log text. The theory covers
 * the inputs that must fail and leave no CHS file behind.
 */
using System.Collections.Generic;
using System.IO;
using BRASATEC.Data.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// A CHO file and a response CSV converted to a CHS file, read back by the CHS reader.
	/// </summary>
	public class ChoToChsTests
	{
		// 101: 2 extra values, 3 attributes, 2 tasks of 3 concepts, none concept present.
		// 102: no extra values, 3 attributes, 2 tasks of 2 concepts, no none concept.
		private const string Cho =
			"101 2 3 2 1\n5 1\n3\n1 2 1\n2 1 2\n3 3 1\n2 12\n3\n2 2 2\n1 3 3\n3 1 2\n4 9\n" +
			"102 0 3 2 0\n\n2\n1 1 1\n2 2 2\n1 5\n2\n3 3 3\n1 2 1\n2 7\n";

		/// <summary>
		/// Respondent 103's header ends in 2, which the converter treats as dual response none. It
		/// has one task of two concepts.
		/// </summary>
		private const string Dual = "103 0 2 1 2\n\n2\n1 2\n2 1\n1 5 1\n";

		/// <summary>
		/// Returns the converter's result. The CHS path goes to strChs, and the text the converter
		/// fills in by ref goes to strLog.
		/// </summary>
		private static bool Convert(string strChoText, string strResponses, out string strChs, out string strLog)
		{
			string strDir = TestSupport.TempDir();
			string strCho = TestSupport.WriteFile(strDir, "study.cho", strChoText);
			string strResp = TestSupport.WriteFile(strDir, "points.csv", strResponses);
			string strOut = Path.Combine(strDir, "study.chs");
			string strResult = string.Empty;
			bool bResult = false;
			TestSupport.RunSta(() => bResult = ChoToChsConverter.Convert(strOut, strCho, strResp,
				TestSupport.Settings.CurrentCulture, ref strResult));
			strChs = strOut;
			strLog = strResult;
			return bResult;
		}

		[Fact]
		public void PointsBecomeTheChsResponses()
		{
			string strChs, strLog;
			// The leading header row is not taken as a respondent. 101 has 2 tasks times 4
			// concepts (none included), which is 8 points. 102 has 2 tasks times 2 concepts, which
			// is 4.
			Assert.True(Convert(Cho, "RespID,P1,P2,P3,P4,P5,P6,P7,P8\n101,10,20,30,40,0,50,25.5,24.5\n102,60,40,100,0\n",
				out strChs, out strLog), strLog);
			Assert.Contains("2 respondents", strLog);

			List<CBCRespondent> lstResp = new List<CBCRespondent>();
			TestSupport.RunSta(() =>
			{
				CBCData data = new CBCData();
				data.ApplicationSettings = TestSupport.Settings;
				data.SetFileType(CBCDataFileTypes.LegacyCho);
				data.SetDataFile(strChs);
				Assert.Equal(ChoiceTaskResponseType.PerConcept, data.GetResponseType());
				lstResp.AddRange(TestSupport.ReadAll(data));
			});

			Assert.Equal(2, lstResp.Count);
			CBCRespondent resp101 = lstResp[0];
			Assert.Equal("101", resp101.RespondentID);
			Assert.Equal(new double[] { 5, 1 }, resp101.Demographics);
			Assert.Equal(ChoiceTaskNoneOption.Present, resp101.NoneOption);
			Assert.Equal(new double[] { 10, 20, 30, 40 }, resp101.Tasks[0].Responses);
			// Fractional points such as 25.5 and 24.5 are kept unrounded.
			Assert.Equal(new double[] { 0, 50, 25.5, 24.5 }, resp101.Tasks[1].Responses);
			// The concepts come from the CHO file, with the none row added as zeros.
			Assert.Equal(new double[,] { { 2, 2, 2 }, { 1, 3, 3 }, { 3, 1, 2 }, { 0, 0, 0 } }, resp101.Tasks[1].Concepts);

			Assert.Equal("102", lstResp[1].RespondentID);
			// 102 has no none concept, so its tasks keep exactly the two listed concepts and no
			// zero row.
			Assert.Equal(ChoiceTaskNoneOption.NotPresent, lstResp[1].NoneOption);
			Assert.Equal(new double[] { 100, 0 }, lstResp[1].Tasks[1].Responses);
			Assert.Equal(new double[,] { { 3, 3, 3 }, { 1, 2, 1 } }, lstResp[1].Tasks[1].Concepts);
		}

		/// <summary>
		/// The four cases are a missing respondent row, a count of 3 points where 4 are needed, a
		/// value that is not a number, and a dual-response CHO file that is refused.
		/// </summary>
		[Theory]
		[InlineData(Cho, "101,10,20,30,40,0,50,25,25\n", "Respondent 102 has no row")]
		[InlineData(Cho, "101,10,20,30,40,0,50,25,25\n102,60,40,100\n", "Respondent 102 has 3 points")]
		[InlineData(Cho, "101,10,20,30,40,0,50,25,25\n102,60,x,100,0\n", "'x' of respondent 102 is not a number")]
		[InlineData(Dual, "103,50,50\n", "dual response none")]
		public void FailuresLeaveNoChsFile(string strChoText, string strResponses, string strMessage)
		{
			string strChs, strLog;
			Assert.False(Convert(strChoText, strResponses, out strChs, out strLog));
			Assert.Contains(strMessage, strLog);
			// A failed conversion must not leave a partial CHS file at the output path.
			Assert.False(File.Exists(strChs));
		}
	}
}
