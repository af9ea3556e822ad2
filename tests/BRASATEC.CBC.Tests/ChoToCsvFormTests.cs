/*
 * Drives ChoToCSVConverterForm as a modal dialog through Run. Run first types a name that must
 * keep the Begin label disabled, then the CHO file name, which must enable it, then clicks Begin.
 * It returns the ReportToUser messages the form sent. Cho is internal because ChoToChsFormTests
 * reuses it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BRASATEC.Forms.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// At the dialog level: ChoToCSVConverterForm shown, a file picked, Begin clicked.
	/// </summary>
	public class ChoToCsvFormTests
	{
		// 101: 2 extra values, 3 attributes, 2 tasks of 3 concepts, none concept present.
		internal const string Cho = "101 2 3 2 1\n5 1\n3\n1 2 1\n2 1 2\n3 3 1\n2 12\n3\n2 2 2\n1 3 3\n3 1 2\n4 9\n";

		/// <summary>
		/// strTyped is the rejected name typed first. The run fails the test if Begin is already
		/// enabled at that point.
		/// </summary>
		private static List<string> Run(string strCho, string strTyped)
		{
			List<string> astrReports = new List<string>();
			using (ChoToCSVConverterForm form = new ChoToCSVConverterForm { CurrentCulture = CultureInfo.InvariantCulture })
			{
				form.ReportToUser += s => astrReports.Add(s);
				TestSupport.ShowModalAndDrive(form, f =>
				{
					ToolStripStatusLabel begin = TestSupport.Field<ToolStripStatusLabel>(form, "toolStripLabelBegin");
					TextBox txt = TestSupport.Find<TextBox>(TestSupport.Find<Control>(form, "browserCho"), "txtFileName");
					txt.Text = strTyped;
					Assert.False(begin.Enabled);
					txt.Text = strCho;
					Assert.True(begin.Enabled);
					begin.PerformClick();
				});
			}
			return astrReports;
		}

		[Fact]
		public void BeginConvertsThePickedChoFileAndReportsTheCsvFile()
		{
			TestSupport.RunSta(() =>
			{
				string strCho = TestSupport.WriteFile(TestSupport.TempDir(), "study.cho", Cho);
				string strCsv = Path.ChangeExtension(strCho, ".csv");

				// A name of the wrong type leaves Begin off.
				List<string> astrReports = Run(strCho, strCsv);

				// The CSV is written beside the CHO file under the .csv extension, and one success
				// message names it.
				Assert.Equal(new[] { string.Format("The file '{0}' has been written successfully.", strCsv) }, astrReports);
				string[] astrLines = File.ReadAllLines(strCsv);
				Assert.Equal("RespondentNumber,Task,Concept,Attribute1,Attribute2,Attribute3,Response", astrLines[0]);
				// The second data row is task 1, concept 2 (levels 2 1 2), with response 1,
				// because the answer "2 12" chose concept 2.
				Assert.Equal("101,1,2,2,1,2,1", astrLines[2]);
				// One header plus 2 tasks times 4 concepts gives 9 lines.
				Assert.Equal(9, astrLines.Length);
			});
		}

		[Fact]
		public void AFailedConversionIsReportedAsAnErrorAndTheDialogCloses()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				// The header "101 0 3 2" is cut short and no tasks follow, so the conversion
				// fails.
				string strCho = TestSupport.WriteFile(strDir, "broken.cho", "101 0 3 2");

				// A missing file leaves Begin off.
				List<string> astrReports = Run(strCho, Path.Combine(strDir, "missing.cho"));

				Assert.Single(astrReports);
				// The failure is reported once, with the error prefix, instead of being thrown out
				// of the dialog.
				Assert.StartsWith("The following error occurred: ", astrReports[0]);
			});
		}
	}
}
