using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRASATEC.Forms.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// At the dialog level: UtilityCalibrateForm shown, the files picked, the scale typed, Begin
	/// clicked. The form lowercases its paths, so the files live under TempDir's lowercase names.
	/// </summary>
	public class CalibrateFormTests
	{
		// One attribute of two part-worth levels, no none, no labels, one respondent.
		private const string Hbu = "1 0 1 1\n2\n0\n0\n0\n7 0 0 10 0 2 1 -1\n";

		private static double Logit(double p)
		{
			return Math.Log(p / (1 - p));
		}

		[Fact]
		public void TheScaleTypedInTheDialogCalibratesThePartWorths()
		{
			string strDir = TestSupport.TempDir();
			string strHbu = TestSupport.WriteFile(strDir, "study.hbu", Hbu);
			TestSupport.WriteFile(strDir, "study.cal", "7 2 1\n1 70\n2 30\n");
			string strOut = Path.Combine(strDir, "study_calib.hbu");
			List<string> astrReports = new List<string>();
			TestSupport.RunSta(() =>
			{
				using (UtilityCalibrateForm form = new UtilityCalibrateForm())
				{
					form.ReportToUser += s => astrReports.Add(s);
					TestSupport.ShowModalAndDrive(form, f =>
					{
						ToolStripStatusLabel begin = TestSupport.Field<ToolStripStatusLabel>(form, "toolStripLabelBegin");
						Assert.False(begin.Enabled);
						// The calibration file is proposed from the part-worths file.
						TestSupport.Find<Control>(form, "browserHbu").Controls["txtFileName"].Text = strHbu;
						Assert.True(begin.Enabled);

						TestSupport.Find<Control>(form, "numMin").Controls["txtNumber"].Text = "-100";
						TextBox txtMax = TestSupport.Find<TextBox>(TestSupport.Find<Control>(form, "numMax"), "txtNumber");
						txtMax.Text = "20000";
						Assert.Equal(System.Drawing.Color.Red, txtMax.ForeColor);
						Assert.Equal("This value must be between -10000 and 10000.", TestSupport.Field<ToolTip>(TestSupport.Find<Control>(form, "numMax"), "toolTip").GetToolTip(txtMax));
						txtMax.Text = "200";
						begin.PerformClick();
					});
				}
			});

			Assert.Equal(new[] { string.Format("The file '{0}' has been written successfully.", strOut) }, astrReports);
			// With one attribute the fit is exact: each part-worth becomes the logit of its
			// response on the -100..200 scale.
			double[] adUtilities = File.ReadAllLines(strOut).Last().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Skip(6).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			Assert.Equal(Logit(170 / 300.0), adUtilities[0], 6);
			Assert.Equal(Logit(130 / 300.0), adUtilities[1], 6);
		}
	}
}
