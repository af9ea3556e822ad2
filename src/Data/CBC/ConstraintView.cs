/*
 * Shows the constraints of an ICBCConstraintInfo as readable sentences in a list box, naming
 * attributes and levels through an IAttributeInfo. AttributeInfo has to be set before
 * ConstraintInfo, since assigning the constraints rebuilds the list at once. Adding opens a wizard
 * or grid dialog, which is handed the same constraint object, and the list is rebuilt only when
 * that dialog returns OK. Removing deletes the selected entries after a confirmation and rebuilds
 * the list. An F1 key release inside either add dialog is passed on as OnlineHelpRequested.
 */
using System;
using BRASATEC.Data.ConjointAttributes;
using BRASATEC.Forms.CBC;

namespace BRASATEC.Data.CBC
{
	public class ConstraintView : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btRemove;
		private System.Windows.Forms.ListBox listBoxConstraints;
		private BRASATEC.Forms.Controls.DropDownButton btAdd;
		private System.Windows.Forms.ContextMenuStrip menuAddConstraint;
		private System.Windows.Forms.ToolStripMenuItem menuWizard;
		private System.Windows.Forms.ToolStripMenuItem menuGrid;

		/// <summary>
		/// Raised when F1 is released in an add dialog opened from this control, through
		/// ConstraintView_KeyUp.
		/// </summary>
		public event EventHandler OnlineHelpRequested;

		public IAttributeInfo AttributeInfo { get; set; }

		/// <summary>
		/// Member variable changed by accessor ConstraintInfo.
		/// </summary>
		private ICBCConstraintInfo m_Constraints;

		/// <summary>
		/// ConstraintInfo represents the constraint information; 
		/// AttributeInfo must be set first! setting will populate the control
		/// </summary>
		public ICBCConstraintInfo ConstraintInfo
		{
			// Write-only: a null AttributeInfo throws before anything is stored, and a null value
			// is stored without touching the list, as is any value in the designer.
			set
			{
				if (AttributeInfo == null)
				{
					throw new System.Exception("The attribute interface should be set first.  Somebody really screwed up.");
				}

				m_Constraints = value;
				if (!DesignMode && m_Constraints != null)
				{
					PopulateConstraints();
				}
			}
		}


		public ConstraintView()
		{
			InitializeComponent();
		}


		#region UI handlers

		/// <summary>
		/// Remove is enabled only while at least one entry is selected; PopulateConstraints also
		/// calls this to refresh the button after clearing the list.
		/// </summary>
		private void listBoxConstraints_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btRemove.Enabled = (listBoxConstraints.SelectedIndices.Count > 0);
		}

		/// <summary>
		/// The dialog receives the same constraint object, not a copy, and is disposed once it
		/// closes whatever its result.
		/// </summary>
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			AddConstraintForm addConstraint = new AddConstraintForm();

			addConstraint.KeyUp += new System.Windows.Forms.KeyEventHandler(ConstraintView_KeyUp);
			addConstraint.ConstraintInfo = m_Constraints;
			addConstraint.AttributeInfo = this.AttributeInfo;

			if (addConstraint.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				PopulateConstraints();
			}
			addConstraint.Dispose();
		}

		/// <summary>
		/// The wizard menu item behaves exactly like a click on the Add button.
		/// </summary>
		private void menuWizard_Click(object sender, System.EventArgs e)
		{
			btAdd_Click(sender, e);
		}

		private void menuGrid_Click(object sender, System.EventArgs e)
		{
			AddConstraintGridForm addConstraint = new AddConstraintGridForm();

			addConstraint.KeyUp += new System.Windows.Forms.KeyEventHandler(ConstraintView_KeyUp);
			addConstraint.ConstraintInfo = m_Constraints;
			addConstraint.AttributeInfo = this.AttributeInfo;

			if (addConstraint.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				PopulateConstraints();
			}
			addConstraint.Dispose();
		}
        
		private void btRemove_Click(object sender, System.EventArgs e)
		{
			if (listBoxConstraints.SelectedIndices.Count > 0)
			{
				if (System.Windows.Forms.MessageBox.Show("Are you sure you want to remove the selected constraint(s)?", "Remove Constraints", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
				{
					return;
				}

				// The list position is used as the constraint index, so removal runs from the
				// highest selected index down: with entries 1 and 3 selected, removing 1 first
				// would shift the old 3 to 2 and delete the wrong constraint.
				for(int i=listBoxConstraints.SelectedIndices.Count-1; i >= 0; i--)
				{
					m_Constraints.RemoveConstraint(listBoxConstraints.SelectedIndices[i]);
				}

				PopulateConstraints();
			}
		}
		#endregion


		/// <summary>
		/// Attribute and level indices are checked against AttributeInfo before any label is
		/// fetched. An out-of-range attribute turns all three names into placeholders, e.g.
		/// attribute 5 of 4 with levels 0 and 1 gives "'UNKNOWNATT_5', 'UNKNOWNLEV_0' should be
		/// preferred over 'UNKNOWNLEV_1'". With a valid attribute, each level is checked against
		/// that attribute's own level count.
		/// </summary>
		private string FormatLevelConstraint(int iAtt, int iLev1, int iLev2)
		{
			string strAttName = string.Empty;
			string strLev1Name = string.Empty;
			string strLev2Name = string.Empty;

			int iAttributeCount = AttributeInfo.GetAttributeCount();
			if (iAtt >= 0 && iAtt < iAttributeCount)
			{
				strAttName = this.AttributeInfo.GetAttributeLabel(iAtt);

				int iLevelCount = AttributeInfo.GetAttributeLevelCount(iAtt);

				if (iLev1 >= 0 && iLev1 < iLevelCount)
				{
					strLev1Name = AttributeInfo.GetAttributeLevelLabel(iAtt, iLev1);
				}
				else
				{
					strLev1Name = string.Format("UNKNOWNLEV_{0}", iLev1);
				}

				if (iLev2 >= 0 && iLev2 < iLevelCount)
				{
					strLev2Name = AttributeInfo.GetAttributeLevelLabel(iAtt, iLev2);
				}
				else
				{
					strLev2Name = string.Format("UNKNOWNLEV_{0}", iLev2);
				}
			}
			else
			{
				strAttName = string.Format("UNKNOWNATT_{0}", iAtt);
				strLev1Name = string.Format("UNKNOWNLEV_{0}", iLev1);
				strLev2Name = string.Format("UNKNOWNLEV_{0}", iLev2);
			}
			
			return string.Format("'{0}', '{1}' should be preferred over '{2}'", strAttName, strLev1Name, strLev2Name);
		}

		/// <summary>
		/// An index outside the attribute count is shown as UNKNOWNATT_n instead of a label.
		/// </summary>
		private string FormatLinearZeroConstraint(int iAtt, ConstraintComparator comparator)
		{
			string strAttName = string.Empty;
			
			int iAttributeCount = AttributeInfo.GetAttributeCount();
			if (iAtt >= 0 && iAtt < iAttributeCount)
			{
				strAttName = this.AttributeInfo.GetAttributeLabel(iAtt);
			}
			else
			{
				strAttName = string.Format("UNKNOWNATT_{0}", iAtt);
			}

			string strComparator = string.Empty;

			if (comparator == ConstraintComparator.GreaterThan)
			{
				strComparator = "greater than";
			}
			else if (comparator == ConstraintComparator.LessThan)
			{
				strComparator = "less than";
			}
			
			return string.Format("'{0}' should be {1} zero", strAttName, strComparator);
		}

		/// <summary>
		/// Both attribute indices are checked separately, so one can be named and the other shown
		/// as a placeholder.
		/// </summary>
		private string FormatTwoLinearsConstraint(int iAtt1, ConstraintComparator comparator, int iAtt2)
		{
            int iAttributeCount = AttributeInfo.GetAttributeCount();

			string strAtt1Name = string.Empty;
			string strAtt2Name = string.Empty;

			if (iAtt1 >= 0 && iAtt1 < iAttributeCount)
			{
				strAtt1Name = AttributeInfo.GetAttributeLabel(iAtt1);
			}
			else
			{
				strAtt1Name = string.Format("UNKNOWNATT_{0}", iAtt1);
			}

			if (iAtt2 >= 0 && iAtt2 < iAttributeCount)
			{
				strAtt2Name = AttributeInfo.GetAttributeLabel(iAtt2);
			}
			else
			{
				strAtt2Name = string.Format("UNKNOWNATT_{0}", iAtt2);
			}

			string strFormat = string.Empty;

			// LessThan swaps the placeholders so the preferred attribute is always named first:
			// Price LessThan Size reads "'Size' should be preferred over 'Price'". A comparator
			// that is neither value leaves the format empty, and the resulting empty string is
			// left out by PopulateConstraints.
			if (comparator == ConstraintComparator.GreaterThan)
			{
				strFormat = "'{0}' should be preferred over '{1}'";
			}
			else if (comparator == ConstraintComparator.LessThan)
			{
				strFormat = "'{1}' should be preferred over '{0}'";
			}

			return string.Format(strFormat, strAtt1Name, strAtt2Name);
		}

		/// <summary>
		/// Repopulates the constraint listbox by grabbing all constraints in the conjoint object:
		/// </summary>
		private void PopulateConstraints()
		{
			// Passed by ref to the getters, so it is reset to GreaterThan before each call to be
			// definitely assigned.
			ConstraintComparator comparator;

			// The list is cleared and refilled in constraint order on each call, which drops any
			// selection.
			listBoxConstraints.Items.Clear();
			
			int iConstraints = m_Constraints.GetConstraintCount();

			if (iConstraints > 0)
			{
				for (int i=0; i < iConstraints; i++)
				{
					string strFormattedConstraint = string.Empty;

					switch (m_Constraints.GetConstraintType(i))
					{
						case ConstraintType.Level:
							int iAtt=0;
							int iLevel1=0;
							int iLevel2=0;

							m_Constraints.GetLevelConstraint(i, ref iAtt, ref iLevel1, ref iLevel2);

							strFormattedConstraint = FormatLevelConstraint(iAtt, iLevel1, iLevel2);
							break;
						case ConstraintType.LinearZero:
							int iZAtt=0;

							comparator = ConstraintComparator.GreaterThan;

							m_Constraints.GetLinearZeroConstraint(i, ref iZAtt, ref comparator);

							strFormattedConstraint = FormatLinearZeroConstraint(iZAtt, comparator);
							break;
						case ConstraintType.TwoLinears:
							int iTAtt1 = 0;
							int iTAtt2 = 0;

							comparator = ConstraintComparator.GreaterThan;
							
							m_Constraints.GetTwoLinearsConstraint(i, ref iTAtt1, ref comparator, ref iTAtt2);

							strFormattedConstraint = FormatTwoLinearsConstraint(iTAtt1, comparator, iTAtt2);
							break;
					}

					// Only non-empty texts are added, so a constraint whose type matches no case,
					// or whose comparator gives no format, gets no entry.
					if (strFormattedConstraint != string.Empty)
					{
						listBoxConstraints.Items.Add(strFormattedConstraint);
					}
				}
			}

			// Called directly because the selection has just been cleared, so the Remove button is
			// refreshed even if the list raised no event.
			this.listBoxConstraints_SelectedIndexChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Only F1 is handled; it raises OnlineHelpRequested when anyone listens and is marked
		/// handled either way.
		/// </summary>
		private void ConstraintView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				if (OnlineHelpRequested != null)
				{
					OnlineHelpRequested(this, System.EventArgs.Empty);
				}
				e.Handled = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the container, which owns the add-constraint context
			// menu.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btRemove = new System.Windows.Forms.Button();
			this.listBoxConstraints = new System.Windows.Forms.ListBox();
			this.menuAddConstraint = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuWizard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.btAdd = new BRASATEC.Forms.Controls.DropDownButton();
			this.menuAddConstraint.SuspendLayout();
			this.SuspendLayout();
			//
			// btRemove
			//
			this.btRemove.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btRemove.Location = new System.Drawing.Point(87, 280);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(75, 20);
			this.btRemove.TabIndex = 2;
			this.btRemove.Text = "Remove";
			this.btRemove.UseVisualStyleBackColor = true;
			this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
			//
			// listBoxConstraints
			//
			this.listBoxConstraints.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.listBoxConstraints.IntegralHeight = false;
			this.listBoxConstraints.Location = new System.Drawing.Point(0, 0);
			this.listBoxConstraints.Name = "listBoxConstraints";
			this.listBoxConstraints.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxConstraints.Size = new System.Drawing.Size(500, 274);
			this.listBoxConstraints.TabIndex = 0;
			this.listBoxConstraints.SelectedIndexChanged += new System.EventHandler(this.listBoxConstraints_SelectedIndexChanged);
			//
			// menuAddConstraint
			//
			this.menuAddConstraint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuWizard,
			this.menuGrid});
			this.menuAddConstraint.Name = "menuAddConstraint";
			this.menuAddConstraint.Size = new System.Drawing.Size(175, 48);
			//
			// menuWizard
			//
			this.menuWizard.Name = "menuWizard";
			this.menuWizard.Size = new System.Drawing.Size(174, 22);
			this.menuWizard.Text = "Add using wizard...";
			this.menuWizard.Click += new System.EventHandler(this.menuWizard_Click);
			//
			// menuGrid
			//
			this.menuGrid.Name = "menuGrid";
			this.menuGrid.Size = new System.Drawing.Size(174, 22);
			this.menuGrid.Text = "Add using grid...";
			this.menuGrid.Click += new System.EventHandler(this.menuGrid_Click);
			//
			// btAdd
			//
			this.btAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btAdd.ContextMenuStrip = this.menuAddConstraint;
			this.btAdd.Location = new System.Drawing.Point(6, 280);
			this.btAdd.Name = "btAdd";
			this.btAdd.ShowSplit = true;
			this.btAdd.Size = new System.Drawing.Size(75, 20);
			this.btAdd.TabIndex = 1;
			this.btAdd.Text = "Add...";
			this.btAdd.UseVisualStyleBackColor = true;
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			//
			// ConstraintView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btRemove);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.listBoxConstraints);
			this.Name = "ConstraintView";
			this.Size = new System.Drawing.Size(500, 300);
			this.menuAddConstraint.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
