using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BRASATEC.Data.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// Part-worths calibrated to purchase-likelihood responses by CBCUtilityCalibrate.
	/// </summary>
	public class CalibrateTests
	{
		// 2 part-worth attributes of 2 levels, no none, one label; respondents 1 and 2.
		private const string HbuHeader = "2 0 1 1\n2 2\n0 0\n0\n1\nBrand\n";
		private const string Hbu = HbuHeader + "1 0 0.5 120 1 7 4 1 -1 0.5 -0.5\n2 0 0 90 0 4 2 -2 1 0\n";

		// Respondent 1 rates two concepts (sums 1.5 and -1.5) at 80 and 20; respondent 2 has none.
		private const string Cal = "1 2 2\n1 1 80\n2 2 20\n2 0 2\n";

		private static bool Calibrate(string strCal, bool bDefaults, out string strOut, out string strResults, string strHbu = Hbu)
		{
			string strDir = TestSupport.TempDir();
			strOut = Path.Combine(strDir, "out.hbu");
			strResults = string.Empty;
			return new CBCUtilityCalibrate().Calibrate(TestSupport.WriteFile(strDir, "study.cal", strCal),
				TestSupport.WriteFile(strDir, "study.hbu", strHbu), strOut, 0, 100, bDefaults, null, ref strResults);
		}

		private static double[] Values(string strLine)
		{
			return Array.ConvertAll(strLine.Split(' '), s => double.Parse(s, CultureInfo.InvariantCulture));
		}

		private static void AssertUtilities(double[] adExpected, double[] adLine)
		{
			for (int i = 0; i < adExpected.Length; i++)
				Assert.Equal(adExpected[i], adLine[adLine.Length - adExpected.Length + i], 9);
		}

		[Fact]
		public void UtilitiesAreScaledToTheLogitsOfTheResponses()
		{
			string strOut, strResults;
			Assert.True(Calibrate(Cal, true, out strOut, out strResults), strResults);

			string[] astrLines = File.ReadAllLines(strOut);
			Assert.Equal(HbuHeader, string.Join("\n", astrLines, 0, 6) + "\n");
			Assert.Equal(8, astrLines.Length);

			// Respondent 1: logit(0.8) = ln 4 at sum 1.5, so each utility is multiplied by ln 4 / 1.5; a perfect fit.
			double[] adLine = Values(astrLines[6]);
			AssertUtilities(new double[] { 1, 1, 1, 120, 1, 7, 4 }, new ArraySegment<double>(adLine, 0, 7).ToArray());
			double dMult = Math.Log(4) / 1.5;
			AssertUtilities(new[] { dMult, -dMult, 0.5 * dMult, -0.5 * dMult }, adLine);

			// Respondent 2: default concepts, sums -2 and 3 at 0.05 and 0.95, and is not marked calibrated.
			Assert.Contains("default calibration concepts for respondent 2", strResults);
			adLine = Values(astrLines[7]);
			Assert.Equal(0, adLine[1]);
			dMult = 0.4 * Math.Log(19);
			double dShift = -0.1 * Math.Log(19);
			AssertUtilities(new[] { 2 * dMult + dShift, -2 * dMult + dShift, dMult + dShift, dShift }, adLine);
		}

		[Fact]
		public void OffsetGoesToMainEffectsAndALinearLevelScalesItsCoefficient()
		{
			// Concepts (1,1) at 80 and (2,2) at 50: logits ln 4 and 0.
			const string strCal = "1 2 2\n1 1 80\n2 2 50\n";
			string strOut, strResults;

			// An interaction pair and a none: sums 1.7 and -1.7, mult ln 4 / 3.4, and the offset
			// ln 4 / 2 is shared by the four main effects alone.
			Assert.True(Calibrate(strCal, false, out strOut, out strResults,
				"2 1 1 1\n2 2\n0 0\n1 0 1\n0\n1 0 0 0 0 9 1 -1 0.5 -0.5 0.2 0 0 -0.2 0.3\n"), strResults);
			double dMult = Math.Log(4) / 3.4;
			double dShift = Math.Log(4) / 4;
			AssertUtilities(new[] { dMult + dShift, -dMult + dShift, 0.5 * dMult + dShift, -0.5 * dMult + dShift,
				0.2 * dMult, 0, 0, -0.2 * dMult, 0.3 * dMult }, Values(File.ReadAllLines(strOut)[5]));

			// A linear second attribute: level 2 counts its coefficient 0.5 twice, so sums 1.5 and 0.
			Assert.True(Calibrate(strCal, false, out strOut, out strResults,
				"2 0 1 1\n2 3\n0 1\n0\n0\n1 0 0 0 0 3 1 -1 0.5\n"), strResults);
			dMult = Math.Log(4) / 1.5;
			AssertUtilities(new[] { dMult, -dMult, 0.5 * dMult }, Values(File.ReadAllLines(strOut)[5]));
		}

		[Fact]
		public void WithoutDefaultsARespondentWithoutConceptsKeepsItsUtilities()
		{
			string strOut, strResults;
			Assert.True(Calibrate(Cal, false, out strOut, out strResults), strResults);
			Assert.Contains("No calibration data is available for respondent 2", strResults);
			AssertUtilities(new double[] { 2, -2, 1, 0 }, Values(File.ReadAllLines(strOut)[7]));

			// With no concepts for anyone, there is nothing to calibrate.
			Assert.False(Calibrate("1 0 2\n2 0 2\n", false, out strOut, out strResults));
			Assert.Contains("no calibration concept", strResults);
		}

		[Fact]
		public void RespondentMissingFromTheCalFileStopsTheRun()
		{
			string strOut, strResults;
			Assert.False(Calibrate("1 2 2\n1 1 80\n2 2 20\n", true, out strOut, out strResults));
			Assert.Equal("The utility file contains a respondent not present in the calibration file.", strResults);
			Assert.False(File.Exists(strOut));
		}
	}
}
