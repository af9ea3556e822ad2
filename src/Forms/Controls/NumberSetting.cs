using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A label and a number field. The field takes only digits, the decimal separator of the
	/// current culture when AllowDecimal is set and a leading minus when AllowNegative is set. A
	/// value outside Min..Max is drawn in ErrorColor, with OutOfRangeText as its tooltip. A field
	/// that holds no number gives the Default value.
	/// </summary>
	public class NumberSetting : UserControl
	{
		/// <summary>
		/// How the number is aligned inside its field.
		/// </summary>
		public enum NumberFieldAlignment
		{
			Left,
			Right,
		}

		#region Member Variables

		private IContainer components = null;
		private Label lblText;
		private TextBox txtNumber;
		private ToolTip toolTip;

		private double dDefault = 0;
		private double dMin = double.MinValue;
		private double dMax = double.MaxValue;
		private bool bAllowDecimal = true;
		private bool bAllowNegative = true;
		private Color colorError = Color.Red;
		private string strOutOfRangeText = "This value must be between {0} and {1}.";
		private NumberFieldAlignment enumAlign = NumberFieldAlignment.Left;

		#endregion

		#region Constructor and Dispose

		public NumberSetting()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblText = new System.Windows.Forms.Label();
			this.txtNumber = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblText.Location = new System.Drawing.Point(0, 0);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(100, 20);
			this.lblText.TabIndex = 0;
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNumber
			// 
			this.txtNumber.Dock = System.Windows.Forms.DockStyle.Right;
			this.txtNumber.Location = new System.Drawing.Point(100, 0);
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.Size = new System.Drawing.Size(50, 20);
			this.txtNumber.TabIndex = 1;
			this.txtNumber.TextChanged += new System.EventHandler(this.txtNumber_TextChanged);
			this.txtNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumber_KeyPress);
			// 
			// NumberSetting
			// 
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtNumber);
			this.Name = "NumberSetting";
			this.Size = new System.Drawing.Size(150, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The label's text.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return lblText.Text; }
			set { lblText.Text = value; }
		}

		public ContentAlignment TextAlign
		{
			get { return lblText.TextAlign; }
			set { lblText.TextAlign = value; }
		}

		public Color TextColor
		{
			get { return lblText.ForeColor; }
			set { lblText.ForeColor = value; }
		}

		/// <summary>
		/// The number in the field, or Default while the field holds none.
		/// </summary>
		public double Value
		{
			get
			{
				NumberStyles styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
				if (bAllowDecimal)
					styles |= NumberStyles.AllowDecimalPoint;
				if (bAllowNegative)
					styles |= NumberStyles.AllowLeadingSign;

				double dValue;
				if (double.TryParse(txtNumber.Text, styles, CultureInfo.CurrentCulture, out dValue))
					return dValue;
				return dDefault;
			}
			set { txtNumber.Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// The value the setting starts from: it fills a field that is still empty.
		/// </summary>
		public double Default
		{
			get { return dDefault; }
			set
			{
				dDefault = value;
				if (txtNumber.Text.Length == 0)
					Value = value;
			}
		}

		public double Min
		{
			get { return dMin; }
			set
			{
				dMin = value;
				ShowRange();
			}
		}

		public double Max
		{
			get { return dMax; }
			set
			{
				dMax = value;
				ShowRange();
			}
		}

		public bool AllowDecimal
		{
			get { return bAllowDecimal; }
			set { bAllowDecimal = value; }
		}

		public bool AllowNegative
		{
			get { return bAllowNegative; }
			set { bAllowNegative = value; }
		}

		public Color ErrorColor
		{
			get { return colorError; }
			set
			{
				colorError = value;
				ShowRange();
			}
		}

		/// <summary>
		/// The tooltip of a value out of range: {0} is Min and {1} is Max.
		/// </summary>
		public string OutOfRangeText
		{
			get { return strOutOfRangeText; }
			set
			{
				strOutOfRangeText = value;
				ShowRange();
			}
		}

		public NumberFieldAlignment NumberFieldAlign
		{
			get { return enumAlign; }
			set
			{
				enumAlign = value;
				txtNumber.TextAlign = (value == NumberFieldAlignment.Left) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
			}
		}

		public int NumberFieldWidth
		{
			get { return txtNumber.Width; }
			set { txtNumber.Width = value; }
		}

		public string GlobalizationTag { get; set; } = string.Empty;

		#endregion

		#region Methods and Event Handlers

		private void ShowRange()
		{
			double dValue = Value;
			if (dValue < dMin || dValue > dMax)
			{
				txtNumber.ForeColor = colorError;
				toolTip.SetToolTip(txtNumber, string.Format(strOutOfRangeText, dMin, dMax));
			}
			else
			{
				txtNumber.ForeColor = SystemColors.WindowText;
				toolTip.SetToolTip(txtNumber, string.Empty);
			}
		}

		private void txtNumber_TextChanged(object sender, EventArgs e)
		{
			ShowRange();
		}

		/// <summary>
		/// Lets through control keys, digits, one decimal separator when AllowDecimal is set and a
		/// minus at the start when AllowNegative is set.
		/// </summary>
		private void txtNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
				return;

			string strSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			string strOther = txtNumber.Text.Remove(txtNumber.SelectionStart, txtNumber.SelectionLength);
			if (bAllowDecimal && e.KeyChar.ToString() == strSeparator && !strOther.Contains(strSeparator))
				return;
			if (bAllowNegative && e.KeyChar == '-' && txtNumber.SelectionStart == 0 && !strOther.StartsWith("-"))
				return;

			e.Handled = true;
		}

		#endregion
	}
}
