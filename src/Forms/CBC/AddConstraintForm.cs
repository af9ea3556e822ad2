/*
 * Collects one constraint from the user and adds it through ICBCConstraintInfo. On load,
 * PopulateAttributes sorts the attributes into the lists by coding method and keeps each item's
 * 0-based attribute index in lstLevelAtts or lstLinearAtts. UpdateControls then ties each kind's
 * lists to its radio button and enables Add only when that kind is complete. btAdd_Click maps each
 * chosen item back to its attribute index and calls the matching Add method.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRASATEC.Forms.CBC
{
	/// <summary>
	/// Adds one constraint of the kinds that ICBCConstraintInfo holds: a level of a categorical
	/// attribute preferred over another, a linear attribute's utility above or below zero, or one
	/// linear attribute preferred over another. ConstraintInfo and AttributeInfo must both be set
	/// before the form loads.
	/// </summary>
	public class AddConstraintForm : System.Windows.Forms.Form
	{
		#region Class Properties
		public Data.CBC.ICBCConstraintInfo ConstraintInfo	{ set { IConstraints = value; } }
		/// <summary>
		/// Read on load and again each time a level attribute is chosen.
		/// </summary>
		public Data.ConjointAttributes.IAttributeInfo AttributeInfo	{ set { IAttributes = value; } }
		#endregion
		#region Class Constructors and Overloads
		public AddConstraintForm()
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			}
		#endregion
		#region class Methods
		///<summary>
		///  Fills the attribute lists: categorical attributes for level constraints, linear nominal
		///  and linear ordinal ones for the linear kinds. Each list keeps the 0-based attribute
		///  index of its items.
		///</summary>
		void PopulateAttributes()
			{
			// Attributes coded in any other way (Unspecified, AsPartWorth, Linear, Continuous) go
			// into no list, so they cannot be constrained here.
			int iCount = this.IAttributes.GetAttributeCount();

			// for each attribute
			for( int ii = 0; ii < iCount; ii++ )
				{
				string sAtt = this.IAttributes.GetAttributeLabel(ii);
				switch( this.IAttributes.GetAttributeCodingMethod(ii) )
					{
					case Data.ConjointAttributes.AttributeCodingMethod.Categorical:
						// The list and the combo grow together. For example, if attributes 0 and 2
						// are categorical and 1 is linear nominal, cbLevelAtt items 0 and 1 map to
						// attributes 0 and 2.
						this.lstLevelAtts.Add(ii);
						this.cbLevelAtt.Items.Add(sAtt);
						break;
					case Data.ConjointAttributes.AttributeCodingMethod.LinearNominal:
					case Data.ConjointAttributes.AttributeCodingMethod.LinearOrdinal:
						// One index list serves all three linear combos, because each gets the
						// same items in the same order.
						this.lstLinearAtts.Add(ii);
						this.cbZeroAtt.Items.Add(sAtt);
						this.cbFirstLinear.Items.Add(sAtt);
						this.cbSecondLinear.Items.Add(sAtt);
						break;
					}
				}
			}
		///<summary>
		///  Enables the lists of the chosen kind, and Add once each of them has a choice.
		///</summary>
		void UpdateControls()
			{
			// Each chained assignment gives every control of a kind the Checked state of its radio
			// button.
			this.cbLevelAtt.Enabled = this.cbPreferred.Enabled = this.cbOther.Enabled = this.rdLevel.Checked;
			this.cbZeroAtt.Enabled = this.cbZeroSign.Enabled = this.rdLinearZero.Checked;
			this.cbFirstLinear.Enabled = this.cbSecondLinear.Enabled = this.rdTwoLinears.Checked;

			// The last branch is the two-linears kind, since exactly one radio button is checked.
			if( this.rdLevel.Checked )
				this.btAdd.Enabled = this.cbLevelAtt.SelectedIndex >= 0 && this.cbPreferred.SelectedIndex >= 0 && this.cbOther.SelectedIndex >= 0;
			else if( this.rdLinearZero.Checked )
				this.btAdd.Enabled = this.cbZeroAtt.SelectedIndex >= 0 && this.cbZeroSign.SelectedIndex >= 0;
			else
				this.btAdd.Enabled = this.cbFirstLinear.SelectedIndex >= 0 && this.cbSecondLinear.SelectedIndex >= 0;
			}
		#endregion
		#region Class Variables
		private Data.CBC.ICBCConstraintInfo IConstraints = null;
		private Data.ConjointAttributes.IAttributeInfo IAttributes = null;
		/// <summary>
		/// Entry i is the attribute shown as item i of cbLevelAtt.
		/// </summary>
		private List<int> lstLevelAtts = new List<int>();
		/// <summary>
		/// Entry i is the attribute shown as item i of cbZeroAtt, cbFirstLinear and cbSecondLinear.
		/// </summary>
		private List<int> lstLinearAtts = new List<int>();
		#endregion
		#region Windows Form Code
		private System.Windows.Forms.RadioButton rdLevel;
		private System.Windows.Forms.Label lblLevelAtt;
		private System.Windows.Forms.ComboBox cbLevelAtt;
		private System.Windows.Forms.Label lblPreferred;
		private System.Windows.Forms.ComboBox cbPreferred;
		private System.Windows.Forms.Label lblOther;
		private System.Windows.Forms.ComboBox cbOther;
		private System.Windows.Forms.RadioButton rdLinearZero;
		private System.Windows.Forms.Label lblZeroAtt;
		private System.Windows.Forms.ComboBox cbZeroAtt;
		private System.Windows.Forms.Label lblZeroSign;
		private System.Windows.Forms.ComboBox cbZeroSign;
		private System.Windows.Forms.RadioButton rdTwoLinears;
		private System.Windows.Forms.Label lblFirstLinear;
		private System.Windows.Forms.ComboBox cbFirstLinear;
		private System.Windows.Forms.Label lblSecondLinear;
		private System.Windows.Forms.ComboBox cbSecondLinear;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each kind's lists sit under its radio button and are enabled only while it is checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.rdLevel = new System.Windows.Forms.RadioButton();
			this.lblLevelAtt = new System.Windows.Forms.Label();
			this.cbLevelAtt = new System.Windows.Forms.ComboBox();
			this.lblPreferred = new System.Windows.Forms.Label();
			this.cbPreferred = new System.Windows.Forms.ComboBox();
			this.lblOther = new System.Windows.Forms.Label();
			this.cbOther = new System.Windows.Forms.ComboBox();
			this.rdLinearZero = new System.Windows.Forms.RadioButton();
			this.lblZeroAtt = new System.Windows.Forms.Label();
			this.cbZeroAtt = new System.Windows.Forms.ComboBox();
			this.lblZeroSign = new System.Windows.Forms.Label();
			this.cbZeroSign = new System.Windows.Forms.ComboBox();
			this.rdTwoLinears = new System.Windows.Forms.RadioButton();
			this.lblFirstLinear = new System.Windows.Forms.Label();
			this.cbFirstLinear = new System.Windows.Forms.ComboBox();
			this.lblSecondLinear = new System.Windows.Forms.Label();
			this.cbSecondLinear = new System.Windows.Forms.ComboBox();
			this.btAdd = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rdLevel
			// 
			this.rdLevel.Checked = true;
			this.rdLevel.Location = new System.Drawing.Point(12, 12);
			this.rdLevel.Name = "rdLevel";
			this.rdLevel.Size = new System.Drawing.Size(354, 17);
			this.rdLevel.TabIndex = 0;
			this.rdLevel.TabStop = true;
			this.rdLevel.Text = "One level of an attribute should be preferred over another";
			this.rdLevel.CheckedChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblLevelAtt
			// 
			this.lblLevelAtt.AutoSize = true;
			this.lblLevelAtt.Location = new System.Drawing.Point(30, 38);
			this.lblLevelAtt.Name = "lblLevelAtt";
			this.lblLevelAtt.Size = new System.Drawing.Size(104, 13);
			this.lblLevelAtt.Text = "Attribute:";
			// 
			// cbLevelAtt
			// 
			this.cbLevelAtt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLevelAtt.Location = new System.Drawing.Point(140, 35);
			this.cbLevelAtt.Name = "cbLevelAtt";
			this.cbLevelAtt.Size = new System.Drawing.Size(226, 21);
			this.cbLevelAtt.TabIndex = 1;
			this.cbLevelAtt.SelectedIndexChanged += new System.EventHandler(this.cbLevelAtt_SelectedIndexChanged);
			// 
			// lblPreferred
			// 
			this.lblPreferred.AutoSize = true;
			this.lblPreferred.Location = new System.Drawing.Point(30, 65);
			this.lblPreferred.Name = "lblPreferred";
			this.lblPreferred.Size = new System.Drawing.Size(104, 13);
			this.lblPreferred.Text = "Preferred level:";
			// 
			// cbPreferred
			// 
			this.cbPreferred.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPreferred.Location = new System.Drawing.Point(140, 62);
			this.cbPreferred.Name = "cbPreferred";
			this.cbPreferred.Size = new System.Drawing.Size(226, 21);
			this.cbPreferred.TabIndex = 2;
			this.cbPreferred.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblOther
			// 
			this.lblOther.AutoSize = true;
			this.lblOther.Location = new System.Drawing.Point(30, 92);
			this.lblOther.Name = "lblOther";
			this.lblOther.Size = new System.Drawing.Size(104, 13);
			this.lblOther.Text = "Other level:";
			// 
			// cbOther
			// 
			this.cbOther.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOther.Location = new System.Drawing.Point(140, 89);
			this.cbOther.Name = "cbOther";
			this.cbOther.Size = new System.Drawing.Size(226, 21);
			this.cbOther.TabIndex = 3;
			this.cbOther.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// rdLinearZero
			// 
			this.rdLinearZero.Location = new System.Drawing.Point(12, 122);
			this.rdLinearZero.Name = "rdLinearZero";
			this.rdLinearZero.Size = new System.Drawing.Size(354, 17);
			this.rdLinearZero.TabIndex = 4;
			this.rdLinearZero.Text = "A linear attribute\'s utility should be above or below zero";
			this.rdLinearZero.CheckedChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblZeroAtt
			// 
			this.lblZeroAtt.AutoSize = true;
			this.lblZeroAtt.Location = new System.Drawing.Point(30, 148);
			this.lblZeroAtt.Name = "lblZeroAtt";
			this.lblZeroAtt.Size = new System.Drawing.Size(104, 13);
			this.lblZeroAtt.Text = "Attribute:";
			// 
			// cbZeroAtt
			// 
			this.cbZeroAtt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZeroAtt.Location = new System.Drawing.Point(140, 145);
			this.cbZeroAtt.Name = "cbZeroAtt";
			this.cbZeroAtt.Size = new System.Drawing.Size(226, 21);
			this.cbZeroAtt.TabIndex = 5;
			this.cbZeroAtt.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblZeroSign
			// 
			this.lblZeroSign.AutoSize = true;
			this.lblZeroSign.Location = new System.Drawing.Point(30, 175);
			this.lblZeroSign.Name = "lblZeroSign";
			this.lblZeroSign.Size = new System.Drawing.Size(104, 13);
			this.lblZeroSign.Text = "Its utility should be:";
			// 
			// cbZeroSign
			// 
			this.cbZeroSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZeroSign.Items.AddRange(new object[] {
			"greater than zero",
			"less than zero"});
			this.cbZeroSign.Location = new System.Drawing.Point(140, 172);
			this.cbZeroSign.Name = "cbZeroSign";
			this.cbZeroSign.Size = new System.Drawing.Size(226, 21);
			this.cbZeroSign.TabIndex = 6;
			this.cbZeroSign.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// rdTwoLinears
			// 
			this.rdTwoLinears.Location = new System.Drawing.Point(12, 205);
			this.rdTwoLinears.Name = "rdTwoLinears";
			this.rdTwoLinears.Size = new System.Drawing.Size(354, 17);
			this.rdTwoLinears.TabIndex = 7;
			this.rdTwoLinears.Text = "One linear attribute should be preferred over another";
			this.rdTwoLinears.CheckedChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblFirstLinear
			// 
			this.lblFirstLinear.AutoSize = true;
			this.lblFirstLinear.Location = new System.Drawing.Point(30, 231);
			this.lblFirstLinear.Name = "lblFirstLinear";
			this.lblFirstLinear.Size = new System.Drawing.Size(104, 13);
			this.lblFirstLinear.Text = "Preferred attribute:";
			// 
			// cbFirstLinear
			// 
			this.cbFirstLinear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFirstLinear.Location = new System.Drawing.Point(140, 228);
			this.cbFirstLinear.Name = "cbFirstLinear";
			this.cbFirstLinear.Size = new System.Drawing.Size(226, 21);
			this.cbFirstLinear.TabIndex = 8;
			this.cbFirstLinear.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// lblSecondLinear
			// 
			this.lblSecondLinear.AutoSize = true;
			this.lblSecondLinear.Location = new System.Drawing.Point(30, 258);
			this.lblSecondLinear.Name = "lblSecondLinear";
			this.lblSecondLinear.Size = new System.Drawing.Size(104, 13);
			this.lblSecondLinear.Text = "Other attribute:";
			// 
			// cbSecondLinear
			// 
			this.cbSecondLinear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSecondLinear.Location = new System.Drawing.Point(140, 255);
			this.cbSecondLinear.Name = "cbSecondLinear";
			this.cbSecondLinear.Size = new System.Drawing.Size(226, 21);
			this.cbSecondLinear.TabIndex = 9;
			this.cbSecondLinear.SelectedIndexChanged += new System.EventHandler(this.List_Changed);
			// 
			// btAdd
			// 
			this.btAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btAdd.Enabled = false;
			this.btAdd.Location = new System.Drawing.Point(216, 291);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(72, 23);
			this.btAdd.TabIndex = 10;
			this.btAdd.Text = "Add";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(294, 291);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 23);
			this.btCancel.TabIndex = 11;
			this.btCancel.Text = "Cancel";
			// 
			// AddConstraintForm
			// 
			this.AcceptButton = this.btAdd;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(378, 326);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.cbSecondLinear);
			this.Controls.Add(this.lblSecondLinear);
			this.Controls.Add(this.cbFirstLinear);
			this.Controls.Add(this.lblFirstLinear);
			this.Controls.Add(this.rdTwoLinears);
			this.Controls.Add(this.cbZeroSign);
			this.Controls.Add(this.lblZeroSign);
			this.Controls.Add(this.cbZeroAtt);
			this.Controls.Add(this.lblZeroAtt);
			this.Controls.Add(this.rdLinearZero);
			this.Controls.Add(this.cbOther);
			this.Controls.Add(this.lblOther);
			this.Controls.Add(this.cbPreferred);
			this.Controls.Add(this.lblPreferred);
			this.Controls.Add(this.cbLevelAtt);
			this.Controls.Add(this.lblLevelAtt);
			this.Controls.Add(this.rdLevel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddConstraintForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Constraint";
			this.Load += new System.EventHandler(this.AddConstraintForm_Load);
			this.ResumeLayout(false);

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never creates this container, so the null check is what
				// keeps Dispose from failing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void AddConstraintForm_Load(object sender, System.EventArgs e)
			{
			// fill the attribute lists and set the first state of the lists and Add
			this.PopulateAttributes();
			// This must run after the lists are filled. rdLevel starts checked, so only the level
			// lists are enabled, and Add stays off until an attribute and both levels are chosen.
			this.UpdateControls();
			}

		/// <summary>
		/// Refills the level lists with the chosen attribute's levels, so no level stays chosen.
		/// </summary>
		private void cbLevelAtt_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			this.cbPreferred.Items.Clear();
			this.cbOther.Items.Clear();

			if( this.cbLevelAtt.SelectedIndex >= 0 )
				{
				// Maps the combo position to the attribute index through lstLevelAtts.
				int iAtt = this.lstLevelAtts[this.cbLevelAtt.SelectedIndex];
				int iLevCount = this.IAttributes.GetAttributeLevelCount(iAtt);
				// Levels are added from 0 upward, so an item's position in either level list
				// equals its 0-based level index.
				for( int ii = 0; ii < iLevCount; ii++ )
					{
					string sLev = this.IAttributes.GetAttributeLevelLabel(iAtt, ii);
					this.cbPreferred.Items.Add(sLev);
					this.cbOther.Items.Add(sLev);
					}
				}
			// After the clear, neither level list has a choice, so this turns Add off.
			this.UpdateControls();
			}

		private void List_Changed(object sender, System.EventArgs e)
			{
			// Radio buttons raise CheckedChanged both when they are checked and when they are
			// unchecked, so every switch of kind refreshes the controls.
			this.UpdateControls();
			}

		/// <summary>
		/// Adds the one constraint of the chosen kind with 0-based indexes; the button's
		/// DialogResult then closes the form.
		/// </summary>
		private void btAdd_Click(object sender, System.EventArgs e)
			{
			if( this.rdLevel.Checked )
				{
				// The two level positions are passed straight through as level indexes. The
				// attribute position is first mapped through lstLevelAtts.
				this.IConstraints.AddLevelConstraint(this.lstLevelAtts[this.cbLevelAtt.SelectedIndex], this.cbPreferred.SelectedIndex, this.cbOther.SelectedIndex);
				}
			else if( this.rdLinearZero.Checked )
				{
				// the first choice is greater than zero, the second less than zero
				Data.CBC.ConstraintComparator comparator = this.cbZeroSign.SelectedIndex == 0 ? Data.CBC.ConstraintComparator.GreaterThan : Data.CBC.ConstraintComparator.LessThan;
				this.IConstraints.AddLinearZeroConstraint(this.lstLinearAtts[this.cbZeroAtt.SelectedIndex], comparator);
				}
			else
				{
				// Always GreaterThan, with the first attribute taken as the preferred one over the
				// second.
				this.IConstraints.AddTwoLinearsConstraint(this.lstLinearAtts[this.cbFirstLinear.SelectedIndex], Data.CBC.ConstraintComparator.GreaterThan, this.lstLinearAtts[this.cbSecondLinear.SelectedIndex]);
				}
			}
		#endregion
		}
	}
