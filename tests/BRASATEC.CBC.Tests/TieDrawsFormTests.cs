/*
 * Drives TieDrawsForm through its controls. Run writes a one-attribute .hbu file and a two-draw
 * .dra file into a new folder, shows the form modally on an STA thread with the given constraints
 * and checks that entering the part-worths file proposes the draws file and enables Begin. It then
 * hands the form and the Begin label to each test's action. Messages sent through ReportToUser are
 * collected and returned together with the folder, so the tests can check them against the written
 * study_tied.dra.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BRASATEC.Data.CBC;
using BRASATEC.Forms.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// At the dialog level: TieDrawsForm shown, the part-worths file picked, Begin clicked.
	/// </summary>
	public class TieDrawsFormTests
	{
		// One attribute of three part-worth levels, no none, no labels, one respondent.
		private const string Hbu = "1 0 1 1\n3\n0\n0\n0\n1 0 0.5 10 0 3 -1 2 0\n";

		private static List<string> Run(ConstraintInfo constraints, out string strDir, System.Action<Form, ToolStripStatusLabel> drive)
		{
			string strFolder = TestSupport.TempDir();
			string strHbu = TestSupport.WriteFile(strFolder, "study.hbu", Hbu);
			// Each draw line holds a leading value and then three utilities, one per part-worth
			// level.
			TestSupport.WriteFile(strFolder, "study.dra", "1 -1 2 0\n1 3 1 0\n");
			List<string> astrReports = new List<string>();
			TestSupport.RunSta(() =>
			{
				using (TieDrawsForm form = new TieDrawsForm { ConstraintInfo = constraints })
				{
					form.ReportToUser += s => astrReports.Add(s);
					TestSupport.ShowModalAndDrive(form, f =>
					{
						ToolStripStatusLabel begin = TestSupport.Field<ToolStripStatusLabel>(form, "toolStripLabelBegin");
						// Begin stays disabled until a part-worths file has been entered.
						Assert.False(begin.Enabled);
						// The draws file is proposed from the part-worths file.
						TestSupport.Find<Control>(form, "browserHbu").Controls["txtFileName"].Text = strHbu;
						// The proposed draws path is the part-worths path with its extension
						// changed to .dra.
						Assert.Equal(Path.ChangeExtension(strHbu, ".dra"), TestSupport.Find<Control>(form, "browserDra").Controls["txtFileName"].Text);
						Assert.True(begin.Enabled);
						drive(form, begin);
					});
				}
			});
			// C# does not let a lambda use an out parameter, so the folder is only assigned once
			// RunSta has returned.
			strDir = strFolder;
			return astrReports;
		}

		[Fact]
		public void BeginTiesTheDrawsThatBreakTheProjectConstraints()
		{
			ConstraintInfo constraints = new ConstraintInfo();
			constraints.AddLevelConstraint(0, 0, 1);
			string strDir;
			List<string> astrReports = Run(constraints, out strDir, (form, begin) => begin.PerformClick());

			string strTied = Path.Combine(strDir, "study_tied.dra");
			// Two values are counted as tied: the two utilities of the first draw.
			Assert.Equal(new[] { string.Format("Tied draws written to '{0}'.\n2 draws read, 2 values tied.", strTied) }, astrReports);
			string[] astrLines = File.ReadAllLines(strTied);
			// In the first draw, -1 and 2 break the constraint and are both replaced by their
			// mean, 0.5; the second draw already has 3 above 1 and is written unchanged.
			Assert.Equal("1 0.5 0.5 0", astrLines[0]);
			Assert.Equal("1 3 1 0", astrLines[1]);
		}

		[Fact]
		public void AFailedRunReportsWhyAndKeepsTheDialogOpenAndUntickingTheConstraintsSkipsThem()
		{
			ConstraintInfo constraints = new ConstraintInfo();
			constraints.AddLevelConstraint(0, 0, 1);
			string strDir;
			List<string> astrReports = Run(constraints, out strDir, (form, begin) =>
			{
				// The draws file holds two utilities where the .hbu gives three.
				string strDra = TestSupport.Find<Control>(form, "browserDra").Controls["txtFileName"].Text;
				string strDraws = File.ReadAllText(strDra);
				// With one utility cut off, the draw no longer matches the three levels in the
				// .hbu, so the run must fail.
				File.WriteAllText(strDra, "1 -1 2\n");
				begin.PerformClick();
				// After the failure the dialog stays open, its inputs stay enabled and no tied
				// file has been written.
				Assert.True(form.Visible);
				Control browserHbu = TestSupport.Find<Control>(form, "browserHbu");
				CheckBox ckUse = TestSupport.Find<CheckBox>(form, "ckUseConstraints");
				Assert.True(browserHbu.Enabled && ckUse.Enabled);
				Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(strDra), "study_tied.dra")));

				File.WriteAllText(strDra, strDraws);
				// With the original draws restored and constraints unticked, the second run copies
				// each value unchanged.
				ckUse.Checked = false;
				begin.PerformClick();
			});

			// One report from the failed run and one from the run that succeeded.
			Assert.Equal(2, astrReports.Count);
			Assert.Contains("holds 2 utilities where the utility file gives 3", astrReports[0]);
			Assert.EndsWith("2 draws read, 0 values tied.", astrReports[1]);
			Assert.Equal("1 -1 2 0", File.ReadAllLines(Path.Combine(strDir, "study_tied.dra"))[0]);
		}
	}
}
