/*
 * Runs ChoDemographicExtractor.Extract on copies of the CHO text from ChoReadTests. It checks the
 * CSV written for a readable file and the failure reported for an unreadable one. Extract reports
 * success as its return value and puts its messages in the ref string.
 */
using System.Globalization;
using System.IO;
using BRASATEC.Data.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The extra values of a CHO file extracted to CSV by ChoDemographicExtractor.
	/// </summary>
	public class DemographicsTests
	{
		[Fact]
		public void HeaderThenOneRowPerRespondent()
		{
			string strDir = TestSupport.TempDir();
			// Respondent 101's first extra value becomes 5.5, so the decimal separator used for
			// formatting shows in the output.
			string strCho = TestSupport.WriteFile(strDir, "study.cho", ChoReadTests.Cho.Replace("\n5 1\n", "\n5.5 1\n"));
			string strCsv = Path.Combine(strDir, "demo.csv");
			string strResults = string.Empty;
			bool bResult = false;

			// The chosen culture, not the thread's comma-decimal one, formats the values.
			TestSupport.RunSta(() =>
			{
				// The thread culture is German, with a comma decimal, while the invariant culture
				// is passed in. A correct "5.5" then proves the passed culture was used.
				System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				bResult = ChoDemographicExtractor.Extract(strCho, strCsv, CultureInfo.InvariantCulture, null, ref strResults);
			});

			Assert.True(bResult, strResults);
			// One header line, then one line per respondent: the respondent number and each extra
			// value in file order.
			Assert.Equal(new[] { "RespondentNumber,Variable1,Variable2", "101,5.5,1", "102,7,0" }, File.ReadAllLines(strCsv));
		}

		[Fact]
		public void UnreadableRecordFailsWithItsMessage()
		{
			string strDir = TestSupport.TempDir();
			// Putting "x" in respondent 102's record makes it unreadable. The failure message must
			// name that respondent.
			string strCho = TestSupport.WriteFile(strDir, "bad.cho", ChoReadTests.Cho.Replace("7 0", "7 x"));
			string strResults = string.Empty;
			bool bResult = true;

			TestSupport.RunSta(() => bResult = ChoDemographicExtractor.Extract(strCho, Path.Combine(strDir, "demo.csv"), CultureInfo.InvariantCulture, null, ref strResults));

			Assert.False(bResult);
			Assert.Contains("102", strResults);
		}
	}
}
