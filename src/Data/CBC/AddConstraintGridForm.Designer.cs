namespace BRASATEC.Data.CBC
{
    partial class AddConstraintGridForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle attStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle level1Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle level2Style = new System.Windows.Forms.DataGridViewCellStyle();
            this.btCancel = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.gridConstraints = new BRASATEC.Forms.Controls.DataGridView();
            this.colAtt = new BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn();
            this.colLevel1 = new BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn();
            this.colLevel2 = new BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstraints)).BeginInit();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(301, 291);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(72, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btSave.Enabled = false;
            this.btSave.Location = new System.Drawing.Point(223, 291);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(72, 23);
            this.btSave.TabIndex = 1;
            this.btSave.Text = "Add";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // gridConstraints
            // 
            this.gridConstraints.AllowUserToAddRows = false;
            this.gridConstraints.AllowUserToDeleteRows = false;
            this.gridConstraints.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.gridConstraints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridConstraints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAtt,
            this.colLevel1,
            this.colLevel2});
            this.gridConstraints.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.gridConstraints.EnableHeadersVisualStyles = false;
            this.gridConstraints.GridColor = System.Drawing.SystemColors.Control;
            this.gridConstraints.Location = new System.Drawing.Point(12, 12);
            this.gridConstraints.Name = "gridConstraints";
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridConstraints.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.gridConstraints.RowHeadersWidth = 50;
            this.gridConstraints.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridConstraints.ShowEditingIcon = false;
            this.gridConstraints.Size = new System.Drawing.Size(370, 265);
            this.gridConstraints.TabIndex = 0;
            this.gridConstraints.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridConstraints_CellValueChanged);
            // 
            // colAtt
            // 
            this.colAtt.AllowDecimal = false;
            this.colAtt.AllowNegative = false;
            attStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colAtt.DefaultCellStyle = attStyle;
            this.colAtt.FillWeight = 1F;
            this.colAtt.HeaderText = "Attribute";
            this.colAtt.Locale = new System.Globalization.CultureInfo("en-US");
            this.colAtt.Name = "colAtt";
            this.colAtt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel1
            // 
            this.colLevel1.AllowDecimal = false;
            level1Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLevel1.DefaultCellStyle = level1Style;
            this.colLevel1.FillWeight = 1F;
            this.colLevel1.HeaderText = "Preferred Level";
            this.colLevel1.Locale = new System.Globalization.CultureInfo("en-US");
            this.colLevel1.Name = "colLevel1";
            this.colLevel1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel2
            // 
            this.colLevel2.AllowDecimal = false;
            this.colLevel2.AllowNegative = false;
            level2Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLevel2.DefaultCellStyle = level2Style;
            this.colLevel2.FillWeight = 1F;
            this.colLevel2.HeaderText = "Other Level";
            this.colLevel2.Locale = new System.Globalization.CultureInfo("en-US");
            this.colLevel2.Name = "colLevel2";
            this.colLevel2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AddConstraintGridForm
            // 
            this.AcceptButton = this.btSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(394, 326);
            this.Controls.Add(this.gridConstraints);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddConstraintGridForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Constraints";
            this.Load += new System.EventHandler(this.AddConstraintGridForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridConstraints)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btSave;
        private BRASATEC.Forms.Controls.DataGridView gridConstraints;
        private BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn colAtt;
        private BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn colLevel1;
        private BRASATEC.Forms.Controls.DataGridViewNumericTextBoxColumn colLevel2;
    }
}
