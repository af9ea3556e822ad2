/*
 * Drives ChoToChsConverterForm as a modal dialog. The test types the CHO and response file names
 * into the text boxes of the two browser controls, checks when the Begin status label is enabled,
 * clicks it, and collects every ReportToUser message. A successful run must write the CHS file
 * beside the CHO file under the .chs extension and report exactly one success message. A response
 * file that lacks the CHO file's respondent must produce one error report naming that respondent.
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
	/// At the dialog level: ChoToChsConverterForm shown, both files picked, Begin clicked.
	/// </summary>
	public class ChoToChsFormTests
	{
		[Fact]
		public void BeginNeedsBothFilesAndWritesTheChsFileBesideTheChoFile()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strCho = TestSupport.WriteFile(strDir, "study.cho", ChoToCsvFormTests.Cho);
				// Respondent 101 needs 8 points: 2 tasks times 4 concepts, the 3 listed ones plus
				// none.
				string strPoints = TestSupport.WriteFile(strDir, "points.csv", "101,10,20,30,40,0,50,25,25\n");
				string strChs = Path.ChangeExtension(strCho, ".chs");
				List<string> astrReports = new List<string>();
				// The form gets the invariant culture instead of the machine's culture.
				using (ChoToChsConverterForm form = new ChoToChsConverterForm { CurrentCulture = CultureInfo.InvariantCulture })
				{
					form.ReportToUser += s => astrReports.Add(s);
					TestSupport.ShowModalAndDrive(form, f =>
					{
						ToolStripStatusLabel begin = TestSupport.Field<ToolStripStatusLabel>(form, "toolStripLabelBegin");
						TextBox txtCho = TestSupport.Find<TextBox>(TestSupport.Find<Control>(form, "browserCho"), "txtFileName");
						TextBox txtPoints = TestSupport.Find<TextBox>(TestSupport.Find<Control>(form, "browserResponse"), "txtFileName");
						txtCho.Text = strCho;
						Assert.False(begin.Enabled);
						// Giving the CHO file as the points file also keeps Begin disabled. Begin
						// turns on only after a separate points CSV is named.
						txtPoints.Text = strCho;
						Assert.False(begin.Enabled);
						txtPoints.Text = strPoints;
						Assert.True(begin.Enabled);
						begin.PerformClick();
					});
				}

				Assert.Equal(new[] { string.Format("The file '{0}' has been written successfully.", strChs) }, astrReports);
				// The first task's four points end up space-separated in the written CHS file.
				Assert.Contains("10 20 30 40", File.ReadAllText(strChs));
			});
		}

		[Fact]
		public void AResponseFileWithoutTheRespondentIsReportedAsAnError()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				List<string> astrReports = new List<string>();
				using (ChoToChsConverterForm form = new ChoToChsConverterForm { CurrentCulture = CultureInfo.InvariantCulture })
				{
					form.ReportToUser += s => astrReports.Add(s);
					TestSupport.ShowModalAndDrive(form, f =>
					{
						TestSupport.Find<Control>(form, "browserCho").Controls["txtFileName"].Text = TestSupport.WriteFile(strDir, "study.cho", ChoToCsvFormTests.Cho);
						// The only row is for 999, so respondent 101 from the CHO file has no
						// points, and the error must name 101.
						TestSupport.Find<Control>(form, "browserResponse").Controls["txtFileName"].Text = TestSupport.WriteFile(strDir, "points.csv", "999,1,2,3,4,5,6,7,8\n");
						TestSupport.Field<ToolStripStatusLabel>(form, "toolStripLabelBegin").PerformClick();
					});
				}

				// Exactly one report is expected, which means no success message follows the
				// error.
				Assert.Single(astrReports);
				Assert.StartsWith("The following error occurred: ", astrReports[0]);
				Assert.Contains("101", astrReports[0]);
			});
		}
	}
}
