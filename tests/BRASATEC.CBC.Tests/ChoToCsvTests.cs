/*
 * Calls ChoToCSVConverter.Convert directly on the texts from ChoReadTests. The CHO file yields one
 * CSV row per concept, joined by the culture's list separator, with the none concept included. The
 * dual-response file must be refused, and no CSV may be written.
 */
using System.Globalization;
using System.IO;
using BRASATEC.Data.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// A CHO file converted to a single CSV file by ChoToCSVConverter.
	/// </summary>
	public class ChoToCsvTests
	{
		[Fact]
		public void EachConceptBecomesARowWithTheCulturesSeparator()
		{
			string strDir = TestSupport.TempDir();
			string strCho = TestSupport.WriteFile(strDir, "study.cho", ChoReadTests.Cho);
			string strCsv = Path.Combine(strDir, "study.csv");
			CultureInfo culture = new CultureInfo("en-US");
			// The list separator is changed from en-US's comma to ";" so the rows show that the
			// separator comes from the culture.
			culture.TextInfo.ListSeparator = ";";
			string strResults = string.Empty;
			bool bResult = false;

			TestSupport.RunSta(() => bResult = ChoToCSVConverter.Convert(strCsv, strCho, culture, null, ref strResults));

			Assert.True(bResult, strResults);
			string[] astrLines = File.ReadAllLines(strCsv);
			// A header and 4 + 4 + 3 concept rows (the none concept included).
			Assert.Equal(12, astrLines.Length);
			Assert.Equal("RespondentNumber;Task;Concept;Attribute1;Attribute2;Attribute3;Response", astrLines[0]);
			Assert.Equal("101;1;2;2;1;2;1", astrLines[2]);
			Assert.Equal("101;2;4;0;0;0;1", astrLines[8]);
			Assert.Equal("102;1;1;3;1;2;1", astrLines[9]);
		}

		[Fact]
		public void DualResponseChoIsRefused()
		{
			string strDir = TestSupport.TempDir();
			string strCho = TestSupport.WriteFile(strDir, "dual.cho", ChoReadTests.Dual);
			string strCsv = Path.Combine(strDir, "dual.csv");
			string strResults = string.Empty;
			// bResult starts as true, so the later false check proves the converter itself
			// returned false.
			bool bResult = true;

			TestSupport.RunSta(() => bResult = ChoToCSVConverter.Convert(strCsv, strCho, CultureInfo.InvariantCulture, null, ref strResults));

			Assert.False(bResult);
			Assert.Contains("dual response", strResults);
			Assert.False(File.Exists(strCsv));
		}
	}
}
