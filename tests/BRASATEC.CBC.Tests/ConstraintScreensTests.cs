/*
 * Drives the constraint screens as real forms on an STA thread. The tests cover ConstraintForm's
 * sentence list and its Add wizard, AddConstraintForm for each kind and for cancel,
 * AddConstraintGridForm's cell checks and Save, and a ConstraintView hosted in a plain Form. The
 * nested Attributes class supplies four attributes of three levels each, with fixed coding
 * methods. ClickAndDrive handles a second modal dialog opened from inside one that
 * TestSupport.ShowModalAndDrive is already driving. Controls are found by their designer names, so
 * renaming a control breaks these tests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRASATEC.Data.CBC;
using BRASATEC.Data.ConjointAttributes;
using BRASATEC.Forms.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The constraint screens on real forms: ConstraintForm, AddConstraintForm,
	/// AddConstraintGridForm and ConstraintView.
	/// </summary>
	public class ConstraintScreensTests
	{
		/// <summary>
		/// Brand is categorical, Price and Size linear, Shape part-worth (offered by no kind).
		/// </summary>
		private class Attributes : IAttributeInfo
		{
			private readonly string[] astrLabels = { "Brand", "Price", "Shape", "Size" };
			/// <summary>
			/// Brand is categorical, Price is linear ordinal, Shape is part-worth and Size is
			/// linear nominal. The coding method decides which combo boxes offer each attribute.
			/// </summary>
			private readonly AttributeCodingMethod[] aeMethods = { AttributeCodingMethod.Categorical, AttributeCodingMethod.LinearOrdinal, AttributeCodingMethod.AsPartWorth, AttributeCodingMethod.LinearNominal };
			public int GetAttributeCount() { return astrLabels.Length; }
			public string GetAttributeLabel(int iAtt) { return astrLabels[iAtt]; }
			public int GetAttributeLevelCount(int iAtt) { return 3; }
			/// <summary>
			/// Level labels are 1-based, so level 0 of Brand is "Brand1".
			/// </summary>
			public string GetAttributeLevelLabel(int iAtt, int iLev) { return astrLabels[iAtt] + (iLev + 1); }
			public AttributeCodingMethod GetAttributeCodingMethod(int iAtt) { return aeMethods[iAtt]; }
		}

		/// <summary>
		/// Runs click, which opens a T modally, and drives that dialog from a timer once it shows.
		/// </summary>
		private static void ClickAndDrive<T>(Action click, Action<T> drive) where T : Form
		{
			// An exception inside the tick handler would be raised within the modal loop, so it is
			// stored and rethrown once click returns.
			Exception exError = null;
			// A Windows Forms timer ticks on the UI thread while the dialog's modal loop runs,
			// which lets drive touch the dialog's controls.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// The handler polls every 50 ms until a visible form of type T exists, and drives
				// the first one it finds.
				T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				// The timer is stopped before driving, so the dialog is driven only once.
				timer.Stop();
				// On failure the dialog is closed, so the blocked click can return and the error
				// can surface.
				try { drive(form); }
				catch (Exception ex) { exError = ex; form.Close(); }
			};
			timer.Start();
			// click blocks until the modal dialog closes.
			click();
			timer.Dispose();
			if (exError != null)
				throw new Exception("Driving the dialog failed: " + exError.Message, exError);
		}

		private static void Choose(Form form, string strName, int iIndex)
		{
			// Setting SelectedIndex raises the same change events that a user's pick would.
			TestSupport.Find<ComboBox>(form, strName).SelectedIndex = iIndex;
		}

		private static void Click(Control root, string strName)
		{
			TestSupport.Find<Button>(root, strName).PerformClick();
		}

		[Fact]
		public void ConstraintForm_ListsEachKindAsASentenceAndAddsThroughTheWizard()
		{
			TestSupport.RunSta(() =>
			{
				ConstraintInfo info = new ConstraintInfo();
				// Size is less than zero, Size and Price are compared with LessThan, and Brand's
				// level 5 does not exist among its 3 levels.
				info.AddLinearZeroConstraint(3, ConstraintComparator.LessThan);
				info.AddTwoLinearsConstraint(1, ConstraintComparator.LessThan, 3);
				info.AddLevelConstraint(0, 0, 5);
				ConstraintForm form = new ConstraintForm { ConstraintInfo = info, AttributeInfo = new Attributes() };
				TestSupport.ShowModalAndDrive(form, f =>
				{
					// LessThan puts the second attribute first; an unknown level gets a placeholder
					Assert.Equal(new[] { "'Size' should be less than zero", "'Size' should be preferred over 'Price'", "'Brand', 'Brand1' should be preferred over 'UNKNOWNLEV_5'" },
						TestSupport.Find<ListBox>(f, "listBoxConstraints").Items.Cast<string>());
					Click(f, "btOK");
				});

				info = new ConstraintInfo();
				form = new ConstraintForm { ConstraintInfo = info, AttributeInfo = new Attributes() };
				TestSupport.ShowModalAndDrive(form, f =>
				{
					ListBox list = TestSupport.Find<ListBox>(f, "listBoxConstraints");
					// An empty list shows a gray placeholder line, and Remove stays disabled.
					Assert.Equal(new[] { "<There are no constraints specified>" }, list.Items.Cast<string>());
					Assert.Equal(SystemColors.GrayText, list.ForeColor);
					Assert.False(TestSupport.Find<Button>(f, "btRemove").Enabled);

					// In the wizard, Brand is chosen with preferred level index 1 (Brand2) and
					// other level index 2 (Brand3).
					ClickAndDrive<AddConstraintForm>(() => Click(f, "btAdd"), w =>
					{
						Choose(w, "cbLevelAtt", 0);
						Choose(w, "cbPreferred", 1);
						Choose(w, "cbOther", 2);
						Click(w, "btAdd");
					});
					Assert.Equal(new[] { "'Brand', 'Brand2' should be preferred over 'Brand3'" }, list.Items.Cast<string>());
					// Once a real sentence is listed, the placeholder's gray color is gone.
					Assert.NotEqual(SystemColors.GrayText, list.ForeColor);
					Click(f, "btOK");
				});
				// OK leaves the one added constraint in info.
				Assert.Equal(1, info.GetConstraintCount());
			});
		}

		[Fact]
		public void AddConstraintForm_AddsOneConstraintOfEachKindAndCancelAddsNone()
		{
			TestSupport.RunSta(() =>
			{
				ConstraintInfo info = new ConstraintInfo();
				// Each drive runs on a fresh AddConstraintForm, and all of them share info.
				Action<Form>[] aDrives =
				{
					w =>
					{
						// only categorical attributes for levels, only linear ones for the linear kinds
						Assert.Equal(new[] { "Brand" }, TestSupport.Find<ComboBox>(w, "cbLevelAtt").Items.Cast<string>());
						Assert.Equal(new[] { "Price", "Size" }, TestSupport.Find<ComboBox>(w, "cbZeroAtt").Items.Cast<string>());
						Assert.Equal(new[] { "Price", "Size" }, TestSupport.Find<ComboBox>(w, "cbSecondLinear").Items.Cast<string>());
						// each label shows its whole text
						foreach (Label lbl in w.Controls.OfType<Label>())
							Assert.True(lbl.Width >= lbl.PreferredWidth && lbl.Height >= lbl.PreferredHeight, lbl.Name);
						Button btAdd = TestSupport.Find<Button>(w, "btAdd");
						Choose(w, "cbLevelAtt", 0);
						Choose(w, "cbPreferred", 2);
						// A preferred level without an other level keeps Add disabled.
						Assert.False(btAdd.Enabled);
						Choose(w, "cbOther", 0);
						Assert.True(btAdd.Enabled);
						btAdd.PerformClick();
					},
					w =>
					{
						TestSupport.Find<RadioButton>(w, "rdLinearZero").Checked = true;
						// Index 1 of cbZeroAtt is Size, attribute 3. Add stays disabled until a
						// sign is chosen, and sign index 1 is read back as LessThan.
						Choose(w, "cbZeroAtt", 1);
						Assert.False(TestSupport.Find<Button>(w, "btAdd").Enabled);
						Choose(w, "cbZeroSign", 1);
						Click(w, "btAdd");
					},
					w =>
					{
						TestSupport.Find<RadioButton>(w, "rdTwoLinears").Checked = true;
						// Index 1 is Size and index 0 is Price, read back as attribute 3
						// GreaterThan attribute 1.
						Choose(w, "cbFirstLinear", 1);
						Assert.False(TestSupport.Find<Button>(w, "btAdd").Enabled);
						Choose(w, "cbSecondLinear", 0);
						Click(w, "btAdd");
					},
					w =>
					{
						Choose(w, "cbLevelAtt", 0);
						Choose(w, "cbPreferred", 0);
						Choose(w, "cbOther", 1);
						// The cancelled wizard adds nothing, so the count stays at 3.
						Click(w, "btCancel");
					},
				};
				// Select is lazy. ToArray runs the four dialogs one after another, in the order of
				// the drives.
				DialogResult[] aeResults = aDrives.Select(drive =>
					TestSupport.ShowModalAndDrive(new AddConstraintForm { ConstraintInfo = info, AttributeInfo = new Attributes() }, drive)).ToArray();

				Assert.Equal(new[] { DialogResult.OK, DialogResult.OK, DialogResult.OK, DialogResult.Cancel }, aeResults);
				Assert.Equal(3, info.GetConstraintCount());
				int iAtt = -1, iLev1 = -1, iLev2 = -1, iAtt2 = -1;
				ConstraintComparator eComparator = ConstraintComparator.GreaterThan;
				info.GetLevelConstraint(0, ref iAtt, ref iLev1, ref iLev2);
				Assert.Equal(new[] { 0, 2, 0 }, new[] { iAtt, iLev1, iLev2 });
				info.GetLinearZeroConstraint(1, ref iAtt, ref eComparator);
				Assert.Equal(3, iAtt);
				Assert.Equal(ConstraintComparator.LessThan, eComparator);
				info.GetTwoLinearsConstraint(2, ref iAtt, ref eComparator, ref iAtt2);
				Assert.Equal(new[] { 3, 1 }, new[] { iAtt, iAtt2 });
				Assert.Equal(ConstraintComparator.GreaterThan, eComparator);
			});
		}

		[Fact]
		public void AddConstraintGridForm_AddsGoodRowsAndMarksBadCells()
		{
			TestSupport.RunSta(() =>
			{
				ConstraintInfo info = new ConstraintInfo();
				AddConstraintGridForm form = new AddConstraintGridForm { ConstraintInfo = info, AttributeInfo = new Attributes() };
				DialogResult eResult = TestSupport.ShowModalAndDrive(form, f =>
				{
					DataGridView grid = TestSupport.Find<DataGridView>(f, "gridConstraints");
					Button btSave = TestSupport.Find<Button>(f, "btSave");
					// The private error color is read so the checks compare against the form's own
					// marking color.
					Color crError = TestSupport.Field<Color>(f, "colorError");

					// a level row on Brand and a negative linear row on Price (1-based)
					grid[0, 0].Value = 1; grid[1, 0].Value = 2; grid[2, 0].Value = 3;
					// Row 1 puts Price (1-based 2) with a negative value, and it is saved as a
					// LinearZero LessThan on 0-based attribute 1.
					grid[0, 1].Value = 2; grid[1, 1].Value = -1;
					Assert.True(btSave.Enabled);

					// a lone minus and a cleared cell hold no number, so each is marked as empty
					Action<int, int, string> edit = (iCol, iRow, strText) =>
					{
						// Edits go through the editing control, as typing would. That way the text
						// "-" or "" is parsed, unlike a direct Value assignment.
						grid.CurrentCell = grid[iCol, iRow];
						grid.BeginEdit(true);
						grid.EditingControl.Text = strText;
						grid.EndEdit();
					};
					edit(1, 1, "-");
					Assert.Equal(crError, grid[1, 1].Style.BackColor);
					Assert.False(btSave.Enabled);
					edit(1, 1, "-1");
					edit(2, 0, "");
					Assert.Equal(crError, grid[2, 0].Style.BackColor);
					Assert.False(btSave.Enabled);
					edit(2, 0, "3");
					Assert.True(btSave.Enabled);

					// Brand has 3 levels
					grid[0, 2].Value = 1; grid[1, 2].Value = 4; grid[2, 2].Value = 1;
					// Level 4 exceeds Brand's 3 levels, so only that cell is marked and the valid
					// level 1 beside it is not.
					Assert.Equal(crError, grid[1, 2].Style.BackColor);
					Assert.NotEqual(crError, grid[2, 2].Style.BackColor);
					Assert.False(btSave.Enabled);

					// levels without an attribute mark the attribute cell
					grid[0, 2].Value = null;
					// With the attribute removed, the mark moves from the level to the attribute
					// cell.
					Assert.Equal(crError, grid[0, 2].Style.BackColor);
					Assert.NotEqual(crError, grid[1, 2].Style.BackColor);
					Assert.False(btSave.Enabled);

					// A row cleared in full is not marked and adds no constraint, so only 2
					// constraints are saved.
					grid[1, 2].Value = null; grid[2, 2].Value = null;
					Assert.NotEqual(crError, grid[0, 2].Style.BackColor);
					Assert.True(btSave.Enabled);
					btSave.PerformClick();
				});

				Assert.Equal(DialogResult.OK, eResult);
				Assert.Equal(2, info.GetConstraintCount());
				int iAtt = -1, iLev1 = -1, iLev2 = -1;
				ConstraintComparator eComparator = ConstraintComparator.GreaterThan;
				info.GetLevelConstraint(0, ref iAtt, ref iLev1, ref iLev2);
				// The 1-based grid values 1, 2, 3 are read back 0-based as 0, 1, 2.
				Assert.Equal(new[] { 0, 1, 2 }, new[] { iAtt, iLev1, iLev2 });
				info.GetLinearZeroConstraint(1, ref iAtt, ref eComparator);
				Assert.Equal(1, iAtt);
				Assert.Equal(ConstraintComparator.LessThan, eComparator);
			});
		}

		[Fact]
		public void ConstraintView_ListsWhatItsWizardAndGridAdd()
		{
			TestSupport.RunSta(() =>
			{
				ConstraintInfo info = new ConstraintInfo();
				ConstraintView view = new ConstraintView { AttributeInfo = new Attributes(), ConstraintInfo = info };
				// ConstraintView is a control, not a form, so a plain Form hosts it for the modal
				// run.
				Form host = new Form();
				host.Controls.Add(view);
				TestSupport.ShowModalAndDrive(host, f =>
				{
					ListBox list = TestSupport.Find<ListBox>(view, "listBoxConstraints");
					Assert.Empty(list.Items);

					ClickAndDrive<AddConstraintForm>(() => Click(view, "btAdd"), w =>
					{
						TestSupport.Find<RadioButton>(w, "rdTwoLinears").Checked = true;
						// Price (index 0) is first and Size second, which lists as "'Price' should
						// be preferred over 'Size'".
						Choose(w, "cbFirstLinear", 0);
						Choose(w, "cbSecondLinear", 1);
						Click(w, "btAdd");
					});
					// The grid is opened through the view's private menu item field, which is then
					// clicked.
					ClickAndDrive<AddConstraintGridForm>(() => TestSupport.Field<ToolStripMenuItem>(view, "menuGrid").PerformClick(), g =>
					{
						DataGridView grid = TestSupport.Find<DataGridView>(g, "gridConstraints");
						// Size is attribute 4 counted from 1, with a positive value, and it is
						// listed as greater than zero.
						grid[0, 0].Value = 4; grid[1, 0].Value = 1;
						Click(g, "btSave");
					});
					Assert.Equal(new[] { "'Price' should be preferred over 'Size'", "'Size' should be greater than zero" }, list.Items.Cast<string>());
					// Closing the host ends the modal run, so ShowModalAndDrive returns.
					f.Close();
				});
			});
		}
	}
}
