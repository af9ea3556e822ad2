/*
 * Calls TieDraws.DoTieDraws directly on a three-attribute .hbu file and a two-draw .dra file
 * written to a new folder. One test checks the values written to study_tied.dra and the summary in
 * the results text; the other passes a progress window that always reports cancel and expects
 * false and no output file.
 */
using System.IO;
using BRASATEC.Data.CBC;
using CoTieDrawsLib;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The constraints of a ConstraintInfo applied to HB draws by TieDraws.DoTieDraws.
	/// </summary>
	public class TieDrawsTests
	{
		// 3 attributes: a part-worth one of 3 levels and two linear ones; a none utility (6 utilities).
		private const string Hbu = "3 1 1 1\n3 3 3\n0 1 1\n0\n0\n";

		// Draw 1 breaks the level and the linear-zero constraint, draw 2 the two-linears one.
		private const string Dra = "101 1 0 2 0.5 -1 0.3\n101 3 1 2 -0.5 0.5 0.2\n";

		/// <summary>
		/// PumpCheckIsCanceled always returns true, so the run stops at its first check; the two
		/// flags show the window was shown and then hidden.
		/// </summary>
		private class CancelingWindow : IProgressWindow
		{
			public bool bShown, bHidden;
			public void SetParentWindow(int hWnd) { }
			public void ShowProgress(string bstrTitle) { bShown = true; }
			public void AddMessage(string bstrText, double dProgress) { }
			public bool UserQuery(string bstrText) { return false; }
			public bool PumpCheckIsCanceled() { return true; }
			public void PumpUntilClose() { }
			public void HideProgress() { bHidden = true; }
			public void SetFinalReport(string bstrReport) { }
		}

		private static ConstraintInfo Constraints()
		{
			ConstraintInfo info = new ConstraintInfo();
			// Level 0 against level 2 of attribute 0, attribute 1 against zero, and attribute 1
			// against attribute 2.
			info.AddLevelConstraint(0, 0, 2);
			info.AddLinearZeroConstraint(1, ConstraintComparator.LessThan);
			info.AddTwoLinearsConstraint(1, ConstraintComparator.GreaterThan, 2);
			return info;
		}

		private static bool Run(string strDra, ConstraintInfo info, IProgressWindow progress, out string strDir, out string strResults)
		{
			strDir = TestSupport.TempDir();
			strResults = string.Empty;
			return TieDraws.DoTieDraws(TestSupport.WriteFile(strDir, "study.hbu", Hbu), TestSupport.WriteFile(strDir, "study.dra", strDra),
				true, info, progress, ref strResults);
		}

		[Fact]
		public void BrokenConstraintsAreTiedIntoTheTiedFile()
		{
			string strDir, strResults;
			// The results text is the assertion message, so a failed run shows why.
			Assert.True(Run(Dra, Constraints(), null, out strDir, out strResults), strResults);

			string strOut = Path.Combine(strDir, "study_tied.dra");
			// In draw 1, levels 1 and 2 become their mean 1.5 and 0.5 becomes 0; in draw 2, -0.5
			// and 0.5 become their mean 0. That is 2 + 1 + 2 = 5 values.
			Assert.Equal(new[] { "101 1.5 0 1.5 0 -1 0.3", "101 3 1 2 0 0 0.2" }, File.ReadAllLines(strOut));
			Assert.Contains("study_tied.dra", strResults);
			Assert.Contains("2 draws", strResults);
			Assert.Contains("5 values", strResults);
		}

		[Fact]
		public void CancelLeavesNoOutput()
		{
			string strDir, strResults;
			CancelingWindow window = new CancelingWindow();
			// A canceled run returns false.
			Assert.False(Run(Dra, Constraints(), window, out strDir, out strResults));
			Assert.True(window.bShown && window.bHidden);
			Assert.False(File.Exists(Path.Combine(strDir, "study_tied.dra")));
		}
	}
}
