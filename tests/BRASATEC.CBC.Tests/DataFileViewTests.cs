/*
 * Drives a CBCDataFileView bound to a CBCData through its layout and response-type radio buttons,
 * file browsers, dual-response check box, menus and AdditionalInfoClosed property. Each action is
 * checked against the study's getters, the visibility and enabled state of the dependent controls,
 * and the HeightChanged and menu events the view raises. Every scenario runs through
 * TestSupport.RunSta and TestSupport.ShowInForm, so the controls are created and laid out on a
 * shown form before they are read. Controls are looked up by name, so the strings used here must
 * match the view's own control names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRASATEC.Data.CBC;
using BRASATEC.Forms.Controls;
using BRASATEC.Forms.Controls.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// CBCDataFileView bound to a CBCData, shown in a window and driven through its controls.
	/// </summary>
	public class DataFileViewTests
	{
		/// <summary>
		/// Finds a descendant control of the view by its Name through TestSupport.Find and returns
		/// it as T.
		/// </summary>
		private static T Get<T>(CBCDataFileView view, string strName) where T : Control
		{
			return TestSupport.Find<T>(view, strName);
		}

		/// <summary>
		/// Sets the text of the txtFileName box inside the named FileBrowser. The assertions after
		/// each call show that this Text change alone stores the path in the study, with no button
		/// or further call needed.
		/// </summary>
		private static void Type(CBCDataFileView view, string strBrowser, string strText)
		{
			Get<FileBrowser>(view, strBrowser).Controls["txtFileName"].Text = strText;
		}

		/// <summary>
		/// Walks the layouts in order, from LegacyCho (a fresh study's default) to DualCSV and then
		/// SingleCSV. Each step checks what reaches the study and how the view reshapes itself.
		/// </summary>
		[Fact]
		public void ViewWritesLayoutFilesResponseTypeAndNoneOptionToTheStudy()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strDesign = TestSupport.WriteFile(strDir, "design.csv", "Version,Task,Concept,A,B\n1,1,1,1,2\n1,1,2,2,1\n");
				string strResponse = TestSupport.WriteFile(strDir, "resp.csv", "1,1,2\n");
				CBCData data = new CBCData { ApplicationSettings = TestSupport.Settings };
				CBCDataFileView view = new CBCDataFileView();
				List<int> aiChanges = new List<int>();
				view.HeightChanged += (s, i) => aiChanges.Add(i);
				view.DataInfo = data;
				TestSupport.ShowInForm(view, 300, () =>
				{
					// A new CBCData starts as LegacyCho. That layout hides the response browser
					// and the none group, and the view ends one pixel below the data file browser.
					Assert.Equal(CBCDataFileTypes.LegacyCho, data.GetFileType());
					Assert.False(Get<Control>(view, "browserResponseFile").Visible);
					Assert.False(Get<Control>(view, "groupNoneInfo").Visible);
					Assert.Equal(Get<Control>(view, "browserDataFile").Bottom + 1, view.Height);

					// Keeps the legacy height so the last HeightChanged value can be compared with
					// the difference. The event carries the change in height, not the new height.
					int iWas = view.Height;
					Get<RadioButton>(view, "rdDualCSV").PerformClick();
					Assert.Equal(CBCDataFileTypes.DualCSV, data.GetFileType());
					// Under DualCSV the data browser is relabelled as the design file. The view
					// then ends at the bottom of the response info group.
					Assert.Equal("Design file", Get<Label>(view, "lblDataFile").Text);
					Assert.True(Get<Control>(view, "browserResponseFile").Visible);
					Assert.True(Get<Control>(view, "groupResponseInfo").Visible);
					Assert.False(Get<Control>(view, "groupNoneInfo").Visible);
					Assert.Equal(Get<Control>(view, "groupResponseInfo").Bottom, view.Height);
					Assert.Equal(view.Height - iWas, aiChanges[aiChanges.Count - 1]);

					// One design with two concepts in version 1, task 1, and a response row of
					// respondent 1, version 1 choosing concept 2.
					Type(view, "browserDataFile", strDesign);
					Type(view, "browserResponseFile", strResponse);
					Assert.Equal(strDesign, data.GetDataFile());
					Assert.Equal(strResponse, data.GetRespondentFile());

					// Chip allocation reaches the study and clears and disables the dual-response none
					// box, which another design file leaves disabled; the points then read.
					CheckBox ck = Get<CheckBox>(view, "ckDualResponseNone");
					// Under discrete choice, ticking the box stores DualResponse as the study's
					// none option.
					ck.Checked = true;
					Assert.Equal(ChoiceTaskNoneOption.DualResponse, data.GetNoneOption());
					Get<RadioButton>(view, "rdConstantSum").PerformClick();
					Assert.Equal(ChoiceTaskResponseType.PerConcept, data.GetResponseType());
					Assert.False(ck.Enabled || ck.Checked);
					// The row is respondent 1, version 1, then one allocation per concept of the
					// single task: 30 and 70. Switching to a points file resets the none option to
					// NotPresent.
					Type(view, "browserResponseFile", TestSupport.WriteFile(strDir, "points.csv", "1,1,30,70\n"));
					Assert.Equal(ChoiceTaskNoneOption.NotPresent, data.GetNoneOption());
					Assert.Equal(new double[] { 30, 70 }, TestSupport.ReadAll(data)[0].Tasks[0].Responses);
					// This design has no label row but the same shape: one version, one task, two
					// concepts. The stored points therefore still read as 30 and 70 against it.
					Type(view, "browserDataFile", TestSupport.WriteFile(strDir, "design2.csv", "1,1,1,2,1\n1,1,2,1,2\n"));
					Assert.False(ck.Enabled);
					Assert.Equal(ChoiceTaskNoneOption.NotPresent, data.GetNoneOption());
					Assert.Equal(new double[] { 30, 70 }, TestSupport.ReadAll(data)[0].Tasks[0].Responses);
					// Going back to discrete choice stores PerTask and enables the box again.
					Get<RadioButton>(view, "rdChoice").PerformClick();
					Assert.Equal(ChoiceTaskResponseType.PerTask, data.GetResponseType());
					Assert.True(ck.Enabled);

					// SingleCSV swaps the response browser for the none radio group, whose two
					// buttons store Present and NotPresent.
					Get<RadioButton>(view, "rdSingleCSV").PerformClick();
					Assert.Equal(CBCDataFileTypes.SingleCSV, data.GetFileType());
					Assert.True(Get<Control>(view, "groupNoneInfo").Visible);
					Assert.False(Get<Control>(view, "browserResponseFile").Visible);
					Get<RadioButton>(view, "rdNone").PerformClick();
					Assert.Equal(ChoiceTaskNoneOption.Present, data.GetNoneOption());
					Get<RadioButton>(view, "rdNoNone").PerformClick();
					Assert.Equal(ChoiceTaskNoneOption.NotPresent, data.GetNoneOption());
				});
				// Read after the form closes: the edits made through the view leave the study
				// marked dirty.
				Assert.True(data.IsDirty);
			});
		}

		/// <summary>
		/// Checks when the data and response menus are enabled and what each one raises. The final
		/// list records every event in the order it was raised.
		/// </summary>
		[Fact]
		public void MenusRaiseTheirEventsForAValidFileAndSummaryOnlyForTheLegacyLayout()
		{
			TestSupport.RunSta(() =>
			{
				string strDir = TestSupport.TempDir();
				string strCho = TestSupport.WriteFile(strDir, "study.cho", "");
				string strResponse = TestSupport.WriteFile(strDir, "resp.csv", "");
				CBCData data = new CBCData { ApplicationSettings = TestSupport.Settings };
				CBCDataFileView view = new CBCDataFileView();
				List<string> astrEvents = new List<string>();
				view.EditDataFile += s => astrEvents.Add("edit " + s);
				view.SummaryDataFile += s => astrEvents.Add("summary " + s);
				view.ExtractDemographics += s => astrEvents.Add("extract " + s);
				view.EditResponseFile += s => astrEvents.Add("response " + s);
				view.DataFileChanged += (t, d, r) => astrEvents.Add("changed " + t + " " + d);
				view.DataInfo = data;
				TestSupport.ShowInForm(view, 300, () =>
				{
					ToolStripMenuItem menuEdit = TestSupport.Field<ToolStripMenuItem>(view, "menuDataEdit");
					ToolStripMenuItem menuSummary = TestSupport.Field<ToolStripMenuItem>(view, "menuDataSummary");
					ToolStripMenuItem menuExtract = TestSupport.Field<ToolStripMenuItem>(view, "menuDataExtract");
					// With no file name typed yet, all three data menus start disabled.
					Assert.False(menuEdit.Enabled || menuSummary.Enabled || menuExtract.Enabled);

					// An existing .cho file is enough, even an empty one, to enable the menus. Per
					// the expected list, this is the only point where DataFileChanged fires, not
					// on the later layout switches or the response file.
					Type(view, "browserDataFile", strCho);
					Assert.True(menuEdit.Enabled && menuSummary.Enabled && menuExtract.Enabled);
					// Each click raises its event with the data file path, in click order.
					menuEdit.PerformClick();
					menuSummary.PerformClick();
					menuExtract.PerformClick();

					// The CSV layouts offer neither a summary nor an extract.
					Get<RadioButton>(view, "rdSingleCSV").PerformClick();
					Assert.False(menuSummary.Enabled || menuExtract.Enabled);

					// The response edit menu stays disabled until an existing response file is
					// typed. Its event then carries the response path.
					Get<RadioButton>(view, "rdDualCSV").PerformClick();
					ToolStripMenuItem menuResponseEdit = TestSupport.Field<ToolStripMenuItem>(view, "menuResponseEdit");
					Assert.False(menuResponseEdit.Enabled);
					Type(view, "browserResponseFile", strResponse);
					Assert.True(menuResponseEdit.Enabled);
					menuResponseEdit.PerformClick();
				});
				// Exactly five events are expected, in this order. Any extra DataFileChanged, or a
				// summary or extract raised under a CSV layout, would fail the comparison.
				Assert.Equal(new[] { "changed LegacyCho " + strCho, "edit " + strCho, "summary " + strCho, "extract " + strCho, "response " + strResponse }, astrEvents);
			});
		}

		[Fact]
		public void CollapsingAdditionalInformationResizesTheDualLayoutOnly()
		{
			TestSupport.RunSta(() =>
			{
				// The study already holds DualCSV and PerConcept. HeightChanged is attached only
				// after binding, so the first value recorded is the one from collapsing.
				CBCData data = new CBCData { ApplicationSettings = TestSupport.Settings, DataFileType = CBCDataFileTypes.DualCSV, ResponseType = ChoiceTaskResponseType.PerConcept };
				CBCDataFileView view = new CBCDataFileView();
				List<int> aiChanges = new List<int>();
				view.DataInfo = data;
				view.HeightChanged += (s, i) => aiChanges.Add(i);
				TestSupport.ShowInForm(view, 300, () =>
				{
					// Binding shows the study's stored settings.
					Assert.True(Get<RadioButton>(view, "rdDualCSV").Checked);
					Assert.True(Get<RadioButton>(view, "rdConstantSum").Checked);
					// Binding to a constant-sum study leaves the dual-response box disabled.
					Assert.False(Get<CheckBox>(view, "ckDualResponseNone").Enabled);

					int iOpen = view.Height;
					// Collapsing raises exactly one negative change and shrinks the view by that
					// amount. Reopening raises the opposite amount and restores the open height.
					view.AdditionalInfoClosed = true;
					Assert.Single(aiChanges);
					Assert.True(aiChanges[0] < 0);
					Assert.Equal(iOpen + aiChanges[0], view.Height);
					view.AdditionalInfoClosed = false;
					Assert.Equal(-aiChanges[0], aiChanges[1]);
					Assert.Equal(iOpen, view.Height);

					// Under SingleCSV the same property raises no event and leaves the height
					// unchanged.
					Get<RadioButton>(view, "rdSingleCSV").PerformClick();
					int iSingle = view.Height;
					aiChanges.Clear();
					view.AdditionalInfoClosed = true;
					Assert.Empty(aiChanges);
					Assert.Equal(iSingle, view.Height);
				});
			});
		}
	}
}
