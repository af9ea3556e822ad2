using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A text column whose cells take only numbers while typed: digits, a leading minus when
	/// AllowNegative is set and the Locale's decimal separator when AllowDecimal is set.
	/// </summary>
	public class DataGridViewNumericTextBoxColumn : DataGridViewTextBoxColumn
	{
		public DataGridViewNumericTextBoxColumn()
		{
			CellTemplate = new DataGridViewNumericTextBoxCell();
		}

		public bool AllowDecimal { get; set; } = true;

		public bool AllowNegative { get; set; } = true;

		public CultureInfo Locale { get; set; } = CultureInfo.CurrentCulture;

		public override object Clone()
		{
			DataGridViewNumericTextBoxColumn column = (DataGridViewNumericTextBoxColumn)base.Clone();
			column.AllowDecimal = AllowDecimal;
			column.AllowNegative = AllowNegative;
			column.Locale = Locale;
			return column;
		}
	}

	/// <summary>
	/// The cell of a DataGridViewNumericTextBoxColumn: it filters the keys typed into its editing
	/// box by the rules of its column, and commits text that holds no number as an empty cell.
	/// </summary>
	public class DataGridViewNumericTextBoxCell : DataGridViewTextBoxCell
	{
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// The grid reuses one editing box for all its text cells, so the filter is attached
			// once and reads the column of the cell being edited.
			TextBox txtEdit = DataGridView.EditingControl as TextBox;
			if (txtEdit != null)
			{
				txtEdit.KeyPress -= EditingControl_KeyPress;
				txtEdit.KeyPress += EditingControl_KeyPress;
			}
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			// Blank text, a lone sign or a lone separator holds no digit, and is committed as
			// DBNull, which the grids read as an empty cell.
			string strText = formattedValue as string;
			if (strText != null && !strText.Any(char.IsDigit))
				return DBNull.Value;
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}

		private static void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox txtEdit = (TextBox)sender;
			DataGridViewTextBoxEditingControl editing = sender as DataGridViewTextBoxEditingControl;
			DataGridViewNumericTextBoxColumn column = (editing == null || editing.EditingControlDataGridView == null) ? null :
				editing.EditingControlDataGridView.CurrentCell.OwningColumn as DataGridViewNumericTextBoxColumn;
			if (column == null || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
				return;

			string strSeparator = column.Locale.NumberFormat.NumberDecimalSeparator;
			string strOther = txtEdit.Text.Remove(txtEdit.SelectionStart, txtEdit.SelectionLength);
			if (column.AllowDecimal && e.KeyChar.ToString() == strSeparator && !strOther.Contains(strSeparator))
				return;
			if (column.AllowNegative && e.KeyChar == '-' && txtEdit.SelectionStart == 0 && !strOther.StartsWith("-"))
				return;

			e.Handled = true;
		}
	}
}
