using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRASATEC.Forms.CBC
{
	/// <summary>
	/// Lists the study's constraints as sentences. ConstraintInfo and AttributeInfo must both be
	/// set before the form loads, since loading and formatting use them without null checks.
	/// </summary>
	public class ConstraintForm : System.Windows.Forms.Form
	{
		#region Class Events
		/// <summary>
		/// Raised on F1 in this form or in the add dialog opened from it. The sender is always this
		/// form.
		/// </summary>
		public event System.EventHandler OnlineHelpRequested;
		#endregion
		#region Class Properties
		public Data.CBC.ICBCConstraintInfo ConstraintInfo	{ set { IConstraints = value; } }
		public Data.ConjointAttributes.IAttributeInfo AttributeInfo	{ set { IAttributes = value; } }
		#endregion
		#region Class Constructors and Overloads
		public ConstraintForm()
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Keeps the designer's text color so PopulateConstraints can restore it after showing
			// the gray "no constraints" placeholder.
			crCache = this.listBoxConstraints.ForeColor;
			}
		#endregion
		#region class Methods
		///<summary>
		///  Formats a level constraint for human readability.
		///</summary>
		string FormatLevelConstraint(int iAtt, int iLev1, int iLev2)
			{
			string sAtt = string.Empty;
			string sLev1 = string.Empty;
			string sLev2 = string.Empty;
			string sConstraint = string.Empty;
			int iCount = this.IAttributes.GetAttributeCount();

			// if the attribute index is valid
			if( iAtt >= 0 && iAtt < iCount )
				{
				sAtt = this.IAttributes.GetAttributeLabel(iAtt);
				// Level indices are checked against this attribute's own level count, not a shared
				// range.
				int iLevCount = this.IAttributes.GetAttributeLevelCount(iAtt);

				// if the first level index is valid
				if( iLev1 >= 0 && iLev1 < iLevCount )
					sLev1 = this.IAttributes.GetAttributeLevelLabel(iAtt, iLev1);
				else
					sLev1 = string.Format("UNKNOWNLEV_{0}", iLev1);

				// if the second level index is valid
				if( iLev2 >= 0 && iLev2 < iLevCount )
					sLev2 = this.IAttributes.GetAttributeLevelLabel(iAtt, iLev2);
				else
					sLev2 = string.Format("UNKNOWNLEV_{0}", iLev2);
				}
			else	// attribute index is invalid
				{
				// With no valid attribute there is no level count to check against, so both levels
				// get placeholders too. For example, iAtt 7 with 5 attributes gives
				// 'UNKNOWNATT_7'.
				sAtt = string.Format("UNKNOWNATT_{0}", iAtt);
				sLev1 = string.Format("UNKNOWNLEV_{0}", iLev1);
				sLev2 = string.Format("UNKNOWNLEV_{0}", iLev2);
				}
			
			// format and return the constraint
			sConstraint = string.Format("'{0}', '{1}' should be preferred over '{2}'", sAtt, sLev1, sLev2);
			// For example: 'Color', 'Red' should be preferred over 'Blue'.
			return sConstraint;
			}
		///<summary>
		///  Formats a linear zero constraint for human readability.
		///</summary>
		string FormatLinearZeroConstraint(int iAtt, Data.CBC.ConstraintComparator comparator)
			{
			string sAtt = string.Empty;
			string sConstraint = string.Empty;
			int iCount = this.IAttributes.GetAttributeCount();

			// if the attribute index is valid
			if( iAtt >= 0 && iAtt < iCount )
				{
				sAtt = this.IAttributes.GetAttributeLabel(iAtt);
				}
			else	// the attribute index is invalid
				{
				sAtt = string.Format("UNKNOWNATT_{0}", iAtt);
				}
			
			// format the end of the constraint
			string sCompare = string.Empty;
			switch( comparator )
				{
				case Data.CBC.ConstraintComparator.GreaterThan:
					sCompare = "greater than";
					break;
				case Data.CBC.ConstraintComparator.LessThan:
					sCompare = "less than";
					break;
				}

			// format and return the constraint
			sConstraint = string.Format("'{0}' should be {1} zero", sAtt, sCompare);
			return sConstraint;
			}
		///<summary>
		///  Formats a two linear constraint for human readability.
		///</summary>
		string FormatTwoLinearsConstraint(int iAtt1, Data.CBC.ConstraintComparator comparator, int iAtt2)
			{
			string sAtt1 = string.Empty;
			string sAtt2 = string.Empty;
			int iCount = this.IAttributes.GetAttributeCount();

			// if the first attribute index is valid
			if( iAtt1 >= 0 && iAtt1 < iCount )
				{
				sAtt1 = this.IAttributes.GetAttributeLabel(iAtt1);
				}
			else	// the first attribute index is invalid
				{
				sAtt1 = string.Format("UNKNOWNATT_{0}", iAtt1);
				}
			
			// if the second attribute index is valid
			if( iAtt2 >= 0 && iAtt2 < iCount )
				{
				sAtt2 = this.IAttributes.GetAttributeLabel(iAtt2);
				}
			else	// the second attribute index is invalid
				{
				sAtt2 = string.Format("UNKNOWNATT_{0}", iAtt2);
				}
			
			// format the constraint
			string sConstraint = string.Empty;
			// LessThan swaps the placeholders so the preferred attribute always comes first. For
			// attributes Price and Brand, GreaterThan gives 'Price' should be preferred over
			// 'Brand', and LessThan gives 'Brand' should be preferred over 'Price'.
			switch( comparator )
				{
				case Data.CBC.ConstraintComparator.GreaterThan:
					sConstraint = "'{0}' should be preferred over '{1}'";
					break;
				case Data.CBC.ConstraintComparator.LessThan:
					sConstraint = "'{1}' should be preferred over '{0}'";
					break;
				}

			// format and return the constraint
			return string.Format(sConstraint, sAtt1, sAtt2);
			}
		///<summary>
		///  Populates the constraints list box with the current constraints.
		///</summary>
		void PopulateConstraints()
			{
			// get the number of constraints
			int iCount = this.IConstraints.GetConstraintCount();

			// if there are no constraints
			if( iCount == 0 )
				{
				// clear the list box
				this.listBoxConstraints.Items.Clear();

				// change the color of the list box for a disabled item
				this.listBoxConstraints.ForeColor = SystemColors.GrayText;

				// add a "non-item"
				this.listBoxConstraints.Items.Add("<There are no constraints specified>");
				return;
				}

			// clear the list box
			this.listBoxConstraints.Items.Clear();

			// restore the color of an active list box
			this.listBoxConstraints.ForeColor = crCache;

			// for each constraint
			for( int ii = 0; ii < iCount; ii++ )
				{
				// get the constraint type
				string sConstraint = string.Empty;
				// A constraint type not handled here leaves sConstraint empty, and no item is
				// added for it.
				switch( this.IConstraints.GetConstraintType(ii) )
					{
					case Data.CBC.ConstraintType.Level:
						// format the level constraint
						int iLAtt = 0;
						int iLev1 = 0;
						int iLev2 = 0;
						this.IConstraints.GetLevelConstraint(ii, ref iLAtt, ref iLev1, ref iLev2);
						sConstraint = FormatLevelConstraint(iLAtt, iLev1, iLev2);
						break;
					case Data.CBC.ConstraintType.LinearZero:
						// format the linear zero constraint
						int iZAtt = 0;
						Data.CBC.ConstraintComparator iZCom = Data.CBC.ConstraintComparator.GreaterThan;
						this.IConstraints.GetLinearZeroConstraint(ii, ref iZAtt, ref iZCom);
						sConstraint = FormatLinearZeroConstraint(iZAtt, iZCom);
						break;
					case Data.CBC.ConstraintType.TwoLinears:
						// format the two linears constraint
						int iTAtt1 = 0;
						int iTAtt2 = 0;
						Data.CBC.ConstraintComparator iTCom = Data.CBC.ConstraintComparator.GreaterThan;
						this.IConstraints.GetTwoLinearsConstraint(ii, ref iTAtt1, ref iTCom, ref iTAtt2);
						sConstraint = FormatTwoLinearsConstraint(iTAtt1, iTCom, iTAtt2);
						break;
					}
				
				// if the constraint is'nt empty
				if( sConstraint != string.Empty )
					this.listBoxConstraints.Items.Add(sConstraint);
				}
			}
		#endregion
		#region Class Interfaces
		#endregion
		#region Class Structures
		#endregion
		#region Class Delegates
		#endregion
		#region Class Variables
		private Data.CBC.ICBCConstraintInfo IConstraints = null;
		private Data.ConjointAttributes.IAttributeInfo IAttributes = null;
		private Color crCache = SystemColors.WindowText;
		#endregion
		#region Windows Form Code
		private System.Windows.Forms.ListBox listBoxConstraints;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btRemove;
		private System.Windows.Forms.Button btOK;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// MultiSimple lets the user toggle several constraints to remove them in one go.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBoxConstraints = new System.Windows.Forms.ListBox();
			this.btAdd = new System.Windows.Forms.Button();
			this.btRemove = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxConstraints
			// 
			this.listBoxConstraints.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.listBoxConstraints.IntegralHeight = false;
			this.listBoxConstraints.Location = new System.Drawing.Point(12, 12);
			this.listBoxConstraints.Name = "listBoxConstraints";
			this.listBoxConstraints.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBoxConstraints.Size = new System.Drawing.Size(466, 273);
			this.listBoxConstraints.TabIndex = 2;
			this.listBoxConstraints.SelectedIndexChanged += new System.EventHandler(this.listBoxConstraints_SelectedIndexChanged);
			// 
			// btAdd
			// 
			this.btAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btAdd.Location = new System.Drawing.Point(12, 291);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(72, 23);
			this.btAdd.TabIndex = 3;
			this.btAdd.Text = "Add...";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btRemove
			// 
			this.btRemove.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btRemove.Location = new System.Drawing.Point(90, 291);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(72, 23);
			this.btRemove.TabIndex = 4;
			this.btRemove.Text = "Remove";
			this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
			// 
			// btOK
			// 
			this.btOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(397, 291);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(72, 23);
			this.btOK.TabIndex = 0;
			this.btOK.Text = "Close";
			// 
			// ConstraintForm
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(490, 326);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btRemove);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.listBoxConstraints);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(498, 342);
			this.Name = "ConstraintForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Constraint List";
			this.Load += new System.EventHandler(this.FormConstraints_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormConstraints_KeyUp);
			this.ResumeLayout(false);

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void FormConstraints_Load(object sender, System.EventArgs e)
			{
			// populate the constraint list box
			this.PopulateConstraints();
			// Populating the list does not raise SelectedIndexChanged, so the handler is called
			// here to set the Remove button's first state.
			this.listBoxConstraints_SelectedIndexChanged(this, System.EventArgs.Empty);
			}
		/// <summary>
		/// Enabling depends on the constraint count, not on the selection, so the gray placeholder
		/// can never be removed.
		/// </summary>
		private void listBoxConstraints_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// disable the Remove button if there are no constraints
			this.btRemove.Enabled = this.IConstraints.GetConstraintCount() > 0;
			}

		private void btAdd_Click(object sender, System.EventArgs e)
			{
			// attach this form's KeyUp event to pass F1 down the chain
			AddConstraintForm ACF = new AddConstraintForm();
			// The dialog forwards its KeyUp to this form's handler, so F1 there raises this form's
			// OnlineHelpRequested.
			ACF.KeyUp += new KeyEventHandler(this.FormConstraints_KeyUp);

			// set the form properties
			ACF.ConstraintInfo = this.IConstraints;
			// The dialog gets the same info objects; the list is rebuilt only when it returns OK.
			ACF.AttributeInfo = this.IAttributes;

			// display the modal add constraint form
			if( ACF.ShowDialog(this) == DialogResult.OK )
				{
				// refresh the constraint list box
				this.PopulateConstraints();
				}
			ACF.Dispose();
			}

		/// <summary>
		/// Removes from the highest selected index down, so earlier removals do not shift the
		/// indices still to be removed.
		/// </summary>
		private void btRemove_Click(object sender, System.EventArgs e)
			{
			// if there are constraints selected
			if( this.listBoxConstraints.SelectedIndices.Count > 0 )
				{
				// confirm removal of constraints
				if( MessageBox.Show("Are you sure you want to remove the selected constraint(s)?", "Remove Constraints", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
					return;

				// remove the selected constraints
				for( int ii = this.listBoxConstraints.SelectedIndices.Count - 1; ii >= 0; ii-- )
					this.IConstraints.RemoveConstraint(this.listBoxConstraints.SelectedIndices[ii]);

				// re-populate the constraint list box
				this.PopulateConstraints();
				}
			}

		/// <summary>
		/// KeyPreview is on, so this handler sees F1 even when a child control has focus.
		/// </summary>
		private void FormConstraints_KeyUp(object sender, KeyEventArgs e)
			{
			if( e.KeyCode == Keys.F1 )
				{
				if( this.OnlineHelpRequested != null )
					this.OnlineHelpRequested(this, System.EventArgs.Empty);

				// Marks F1 as handled so it is not processed again after help is requested.
				e.Handled = true;
				}
			}
		#endregion
		}
	}
