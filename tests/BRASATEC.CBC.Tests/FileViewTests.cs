/*
 * Shows each import view on a form and types paths into its browser text boxes. LegacyChoFileView
 * is checked for file validation, its tool tips and the locking of required import files.
 * SingleCSVFileView is checked for its none options. DualCSVFileView is checked for how its
 * dual-response none box follows response type and DesignHasNone. The tool tip is read from a
 * private field of the browser, so that field name must stay in step with the control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRASATEC.Data.CBC;
using BRASATEC.Forms.Controls.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The import views, each shown in a window and driven through its controls.
	/// </summary>
	public class FileViewTests
	{
		[Fact]
		public void LegacyChoFileViewTakesAChoFileAndKeepsRequiredFilesTicked()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strCho = TestSupport.WriteFile(strDir, "study.cho", "");
				// study.csv exists, so its rejection can only come from the extension check.
				TestSupport.WriteFile(strDir, "study.csv", "");
				LegacyChoFileView view = new LegacyChoFileView();
				string strNamed = null;
				view.FileNameChanged += s => strNamed = s;
				// The second argument marks a file as required and the third gives its initial
				// selection. study.att is required but starts unselected.
				view.ImportFiles = new[]
				{
					new LegacyChoAdditionalImportFileInfo("study.att", true, false),
					new LegacyChoAdditionalImportFileInfo("study.txt", false, true),
					new LegacyChoAdditionalImportFileInfo("notes.txt", false, false),
				};
				TestSupport.ShowInForm(view, 260, () =>
				{
					TextBox txt = TestSupport.Find<TextBox>(view, "txtFileName");
					ToolTip tip = TestSupport.Field<ToolTip>(TestSupport.Find<Control>(view, "browserDataFile"), "toolTip");

					// The name is checked against the CHO filter, then for existence.
					txt.Text = Path.Combine(strDir, "study.csv");
					Assert.False(view.IsValidDataFile);
					Assert.Equal("The file does not have a correct extension.", tip.GetToolTip(txt));
					// An invalid name turns the text red as well as setting the tip.
					Assert.Equal(Color.Red, txt.ForeColor);
					txt.Text = Path.Combine(strDir, "other.cho");
					Assert.False(view.IsValidDataFile);
					Assert.Equal("The file does not exist.", tip.GetToolTip(txt));
					txt.Text = strCho;
					// An existing .cho file is valid. It clears the tip, raises FileNameChanged
					// with the path and becomes the DataFile.
					Assert.True(view.IsValidDataFile);
					Assert.Equal(strCho, strNamed);
					Assert.Equal(strCho, view.DataFile);
					Assert.Equal(string.Empty, tip.GetToolTip(txt));

					// Clicking every item: the optional ones toggle, the required one stays.
					CheckedListBox list = TestSupport.Find<CheckedListBox>(view, "checkedListBoxFiles");
					// Flips every item once, including the required one.
					for (int i = 0; i < list.Items.Count; i++)
						list.SetItemChecked(i, !list.GetItemChecked(i));
				});

				LegacyChoAdditionalImportFileInfo[] aFiles = view.ImportFiles;
				// Read back after the form closes, the files come sorted by name. The required
				// study.att ends selected even though it started unselected, and each optional
				// file's selection is inverted.
				Assert.Equal(new[] { "notes.txt", "study.att", "study.txt" }, aFiles.Select(f => f.FileName));
				Assert.Equal(new[] { false, true, false }, aFiles.Select(f => f.Required));
				Assert.Equal(new[] { true, true, false }, aFiles.Select(f => f.Selected));
			});
		}

		[Fact]
		public void SingleCSVFileViewReadsTheNoneOptionAndRefusesDualResponse()
		{
			TestSupport.RunSta(() =>
			{
				// An empty file that exists is enough for the view to accept it as valid.
				string strCsv = TestSupport.WriteFile(TestSupport.TempDir(), "data.csv", "");
				SingleCSVFileView view = new SingleCSVFileView();
				TestSupport.ShowInForm(view, 260, () =>
				{
					TestSupport.Find<TextBox>(view, "txtFileName").Text = strCsv;
					Assert.True(view.IsValidDataFile);
					Assert.Equal(strCsv, view.DataFile);

					Assert.Equal(ChoiceTaskNoneOption.NotPresent, view.NoneOption);
					TestSupport.Find<RadioButton>(view, "rdNone").PerformClick();
					Assert.Equal(ChoiceTaskNoneOption.Present, view.NoneOption);
					// Setting DualResponse throws and leaves the previous option in place.
					Assert.ThrowsAny<Exception>(() => { view.NoneOption = ChoiceTaskNoneOption.DualResponse; });
					Assert.Equal(ChoiceTaskNoneOption.Present, view.NoneOption);
					// Setting the property updates the radio buttons as well.
					view.NoneOption = ChoiceTaskNoneOption.NotPresent;
					Assert.True(TestSupport.Find<RadioButton>(view, "rdNoNone").Checked);
				});
			});
		}

		[Fact]
		public void DualCSVFileViewOffersDualResponseNoneOnlyUnderDiscreteChoiceWithoutADesignNone()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strDesign = TestSupport.WriteFile(strDir, "design.csv", "");
				string strResponse = TestSupport.WriteFile(strDir, "resp.csv", "");
				DualCSVFileView view = new DualCSVFileView();
				int iChanges = 0;
				view.FileNameChanged += s => iChanges++;
				TestSupport.ShowInForm(view, 260, () =>
				{
					TestSupport.Find<Control>(view, "browserDesignFile").Controls["txtFileName"].Text = strDesign;
					TestSupport.Find<Control>(view, "browserResponseFile").Controls["txtFileName"].Text = strResponse;
					// Each browser raises FileNameChanged once for its valid path.
					Assert.Equal(2, iChanges);
					Assert.True(view.IsValidDesignFile && view.IsValidResponseFile);
					Assert.Equal(strResponse, view.ResponseFile);

					CheckBox ck = TestSupport.Find<CheckBox>(view, "ckDualResponseNone");
					RadioButton rdChoice = TestSupport.Find<RadioButton>(view, "rdChoice");
					RadioButton rdConstantSum = TestSupport.Find<RadioButton>(view, "rdConstantSum");
					Assert.Equal(ChoiceTaskResponseType.PerTask, view.ResponseType);
					Assert.True(ck.Enabled);
					ck.Checked = true;
					Assert.True(view.DualResponseNone);

					// Constant sum disables the box, and DualResponseNone reads false while it is
					// disabled.
					rdConstantSum.PerformClick();
					Assert.Equal(ChoiceTaskResponseType.PerConcept, view.ResponseType);
					Assert.False(ck.Enabled);
					Assert.False(view.DualResponseNone);

					// Back under discrete choice, the earlier tick counts again without being set
					// anew.
					rdChoice.PerformClick();
					Assert.True(ck.Enabled);
					Assert.True(view.DualResponseNone);

					// A none in the design disables the box whatever the response type, so
					// toggling the type afterwards keeps it disabled.
					view.DesignHasNone = true;
					Assert.False(ck.Enabled);
					Assert.False(view.DualResponseNone);
					rdConstantSum.PerformClick();
					rdChoice.PerformClick();
					Assert.False(ck.Enabled);
				});
			});
		}
	}
}
