/*
 * A dialog for entering constraints into ConstraintInfo: each row of the grid holds a 1-based
 * attribute index, a preferred level and an other level. Every edit revalidates all rows against
 * AttributeInfo, tints and tooltips the bad cells, and enables Add only when at least one filled
 * row is valid and none is invalid. Clicking Add reads the rows again, converts them to zero-based
 * indices and adds a level constraint for categorical attributes or a linear zero constraint for
 * linear ones. AttributeInfo must be set before the user edits a cell, and both properties before
 * Add is clicked.
 */
using System;
using System.Windows.Forms;
using BRASATEC.Forms;
using BRASATEC.Data.ConjointAttributes;

namespace BRASATEC.Data.CBC
{
    public partial class AddConstraintGridForm : Form
    {
        /// <summary>
        /// While true, gridConstraints_CellValueChanged returns at once, so grid setup in the
        /// constructor and in Load does not run validation against an AttributeInfo that may not be
        /// assigned yet.
        /// </summary>
        private bool bInitializing;

        /// <summary>
        /// The <see cref="ICBCConstraintInfo"/> that the constraints will be entered into.
        /// </summary>
        public ICBCConstraintInfo ConstraintInfo { get; set; }

        /// <summary>
        /// The associated <see cref="IAttributeInfo"/>
        /// </summary>
        public IAttributeInfo AttributeInfo { get; set; }

        /// <summary>
        /// Light red background used to mark an invalid cell; validation restores colorNormal
        /// before rechecking, so a corrected cell loses the mark.
        /// </summary>
        private System.Drawing.Color colorError = System.Drawing.Color.FromArgb(255, 238, 238);
        private System.Drawing.Color colorNormal = System.Drawing.Color.White;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddConstraintGridForm"/>AddConstraintGridForm class.
        /// </summary>
        public AddConstraintGridForm()
        {
            bInitializing = true;
            InitializeComponent();
            bInitializing = false;

            // Replaces the white initializer with the grid's own default back color, so cleared
            // cells look exactly like untouched ones.
            colorNormal = this.gridConstraints.DefaultCellStyle.BackColor;
        }

        private void AddConstraintGridForm_Load(object sender, EventArgs e)
        {
            bInitializing = true;
            // The grid does not let the user add rows, so this fixed set of 100 blank rows is all
            // the input space there is.
            this.gridConstraints.RowCount = 100;
            bInitializing = false;
        }

        /// <summary>
        /// Runs as the OK button closes the dialog; rows that fail the range checks below are
        /// skipped silently rather than reported, since validation has already kept Add disabled
        /// while any row was bad.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            int nAttCount = this.AttributeInfo.GetAttributeCount();
            for (int i = 0; i < this.gridConstraints.RowCount; i++)
            {
                int nAttIndex = -1;
                int nLevelIndex1 = -1;
                int nLevelIndex2 = -1;

                // An empty or DBNull cell becomes int.MinValue, the sentinel for "not entered",
                // which can never pass any of the range checks below.
                if (this.gridConstraints[0, i].Value != null && !object.Equals(this.gridConstraints[0, i].Value, DBNull.Value))
                    nAttIndex = System.Convert.ToInt32(this.gridConstraints[0, i].Value);
                else
                    nAttIndex = int.MinValue;

                if (this.gridConstraints[1, i].Value != null && !object.Equals(this.gridConstraints[1, i].Value, DBNull.Value))
                    nLevelIndex1 = System.Convert.ToInt32(this.gridConstraints[1, i].Value);
                else
                    nLevelIndex1 = int.MinValue;

                if (this.gridConstraints[2, i].Value != null && !object.Equals(this.gridConstraints[2, i].Value, DBNull.Value))
                    nLevelIndex2 = System.Convert.ToInt32(this.gridConstraints[2, i].Value);
                else
                    nLevelIndex2 = int.MinValue;

                // A fully empty row is ignored; any row with at least one value is considered.
                if (nAttIndex != int.MinValue || nLevelIndex1 != int.MinValue || nLevelIndex2 != int.MinValue)
                {
                    // The grid is 1-based, so the attribute must lie in 1..nAttCount and every
                    // call below subtracts one.
                    if (nAttIndex >= 1 && nAttIndex <= nAttCount)
                    {
                        AttributeCodingMethod eMethod = AttributeInfo.GetAttributeCodingMethod(nAttIndex - 1);
                        if (eMethod == AttributeCodingMethod.Categorical)
                        {
                            int nLevelCount = AttributeInfo.GetAttributeLevelCount(nAttIndex - 1);
                            // For example, with attribute 2 categorical with 4 levels, the row 2,
                            // 1, 3 gives AddLevelConstraint(1, 0, 2); a level of 0 or 5 drops the
                            // row.
                            if (nLevelIndex1 >= 1 && nLevelIndex1 <= nLevelCount && nLevelIndex2 >= 1 && nLevelIndex2 <= nLevelCount)
                            {
                                ConstraintInfo.AddLevelConstraint(nAttIndex - 1, nLevelIndex1 - 1, nLevelIndex2 - 1);
                            }
                        }
                        else if (eMethod == AttributeCodingMethod.LinearNominal || eMethod == AttributeCodingMethod.LinearOrdinal)
                        {
                            // For linear attributes only the sign of the preferred level matters
                            // and the other level is ignored: -1 gives LessThan, while 0 or any
                            // positive value gives GreaterThan.
                            if (nLevelIndex1 < 0)
                                ConstraintInfo.AddLinearZeroConstraint(nAttIndex - 1, ConstraintComparator.LessThan);
                            else
                                ConstraintInfo.AddLinearZeroConstraint(nAttIndex - 1, ConstraintComparator.GreaterThan);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rechecks every row, not just the edited one, because the Add button's state depends on
        /// all rows together.
        /// </summary>
        private void gridConstraints_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.bInitializing)
                return;

            // bAtLeastOneGood needs one filled row with no error; bAtLeastOneBad is set by any
            // single error anywhere, so one bad row disables Add even when others are fine.
            bool bAtLeastOneGood = false;
            bool bAtLeastOneBad = false;
            int nAttCount = this.AttributeInfo.GetAttributeCount();
            for (int i = 0; i < this.gridConstraints.RowCount; i++)
            {
                // Check remaining cells to see if we're valid or missing.
                int nAttIndex = -1;
                int nLevelIndex1 = -1;
                int nLevelIndex2 = -1;

                if (this.gridConstraints[0, i].Value != null && !object.Equals(this.gridConstraints[0, i].Value, DBNull.Value))
                    nAttIndex = System.Convert.ToInt32(this.gridConstraints[0, i].Value);
                else
                    nAttIndex = int.MinValue;

                if (this.gridConstraints[1, i].Value != null && !object.Equals(this.gridConstraints[1, i].Value, DBNull.Value))
                    nLevelIndex1 = System.Convert.ToInt32(this.gridConstraints[1, i].Value);
                else
                    nLevelIndex1 = int.MinValue;

                if (this.gridConstraints[2, i].Value != null && !object.Equals(this.gridConstraints[2, i].Value, DBNull.Value))
                    nLevelIndex2 = System.Convert.ToInt32(this.gridConstraints[2, i].Value);
                else
                    nLevelIndex2 = int.MinValue;

                // Clears earlier marks on all three cells first, so only the problems found in
                // this pass remain visible.
                this.gridConstraints[0, i].Style.BackColor = this.colorNormal;
                this.gridConstraints[0, i].ToolTipText = string.Empty;
                this.gridConstraints[1, i].Style.BackColor = this.colorNormal;
                this.gridConstraints[1, i].ToolTipText = string.Empty;
                this.gridConstraints[2, i].Style.BackColor = this.colorNormal;
                this.gridConstraints[2, i].ToolTipText = string.Empty;

                if (nAttIndex != int.MinValue || nLevelIndex1 != int.MinValue || nLevelIndex2 != int.MinValue)
                {
                    bool bThisRowGood = true;
                    // An attribute index is required whenever either level is filled; a filled but
                    // out-of-range index is flagged with the valid range.
                    if (nAttIndex != int.MinValue)
                    {
                        if (nAttIndex < 1 || nAttIndex > nAttCount)
                        {
                            this.gridConstraints[0, i].Style.BackColor = this.colorError;
                            this.gridConstraints[0, i].ToolTipText = string.Format("The attribute index should be between 1 and {0}", nAttCount);
                            bAtLeastOneBad = true;
                            bThisRowGood = false;
                        }
                    }
                    else if (nLevelIndex1 != int.MinValue || nLevelIndex2 != int.MinValue)
                    {
                        this.gridConstraints[0, i].Style.BackColor = this.colorError;
                        this.gridConstraints[0, i].ToolTipText = "The attribute index cannot be empty.";
                        bAtLeastOneBad = true;
                        bThisRowGood = false;
                    }

                    // A filled preferred level is range-checked only when the attribute is valid
                    // and categorical; for a linear attribute any value is accepted, as only its
                    // sign is used. Left empty with a valid attribute, it is an error whatever the
                    // coding method.
                    if (nLevelIndex1 != int.MinValue)
                    {
                        if (nAttIndex >= 1 && nAttIndex <= nAttCount)
                        {
                            AttributeCodingMethod eMethod = AttributeInfo.GetAttributeCodingMethod(nAttIndex - 1);
                            if (eMethod == AttributeCodingMethod.Categorical)
                            {
                                int nLevelCount = AttributeInfo.GetAttributeLevelCount(nAttIndex - 1);
                                if (nLevelIndex1 < 1 || nLevelIndex1 > nLevelCount)
                                {
                                    this.gridConstraints[1, i].Style.BackColor = this.colorError;
                                    this.gridConstraints[1, i].ToolTipText = string.Format("The level index should be between 1 and {0}", nLevelCount);
                                    bAtLeastOneBad = true;
                                    bThisRowGood = false;
                                }
                            }
                        }
                    }
                    else if (nAttIndex >= 1 && nAttIndex <= nAttCount)
                    {
                        this.gridConstraints[1, i].Style.BackColor = this.colorError;
                        this.gridConstraints[1, i].ToolTipText = "The level index cannot be empty.";
                        bAtLeastOneBad = true;
                        bThisRowGood = false;
                    }

                    // The other level follows the same range rule as the preferred level when
                    // filled.
                    if (nLevelIndex2 != int.MinValue)
                    {
                        if (nAttIndex >= 1 && nAttIndex <= nAttCount)
                        {
                            AttributeCodingMethod eMethod = AttributeInfo.GetAttributeCodingMethod(nAttIndex - 1);
                            if (eMethod == AttributeCodingMethod.Categorical)
                            {
                                int nLevelCount = AttributeInfo.GetAttributeLevelCount(nAttIndex - 1);
                                if (nLevelIndex2 < 1 || nLevelIndex2 > nLevelCount)
                                {
                                    this.gridConstraints[2, i].Style.BackColor = this.colorError;
                                    this.gridConstraints[2, i].ToolTipText = string.Format("The level index should be between 1 and {0}", nLevelCount);
                                    bAtLeastOneBad = true;
                                    bThisRowGood = false;
                                }
                            }
                        }
                    }
                    else if (nAttIndex >= 1 && nAttIndex <= nAttCount)
                    {
                        // Unlike the preferred level, an empty other level is an error only for
                        // categorical attributes, since linear constraints never read it.
                        AttributeCodingMethod eMethod = AttributeInfo.GetAttributeCodingMethod(nAttIndex - 1);
                        if (eMethod == AttributeCodingMethod.Categorical)
                        {
                            this.gridConstraints[2, i].Style.BackColor = this.colorError;
                            this.gridConstraints[2, i].ToolTipText = "The level index cannot be empty.";
                            bAtLeastOneBad = true;
                            bThisRowGood = false;
                        }
                    }
                        
                    // A row that stayed error-free counts as good; a row with only empty cells
                    // never reaches here and counts as neither.
                    bAtLeastOneGood |= bThisRowGood;
                }
            }

            // For example, one valid row plus one row with attribute 0 leaves Add disabled until
            // the second row is fixed or emptied.
            this.btSave.Enabled = (bAtLeastOneGood && !bAtLeastOneBad);
        }
    }
}
