using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A button whose right edge, with ShowSplit, shows an arrow that drops the button's
	/// ContextMenuStrip below it. A click anywhere else is a normal Click.
	/// </summary>
	public class DropDownButton : Button
	{
		#region Member Variables

		/// <summary>
		/// Width of the arrow part at the right edge.
		/// </summary>
		private const int iSplitWidth = 16;

		private bool bShowSplit = false;
		/// <summary>
		/// Set when the last mouse press was on the arrow, so the click that follows opens the
		/// menu instead of being raised.
		/// </summary>
		private bool bArrowPressed = false;

		#endregion

		#region Properties

		[DefaultValue(false)]
		public bool ShowSplit
		{
			get { return bShowSplit; }
			set
			{
				bShowSplit = value;
				Invalidate();
			}
		}

		#endregion

		#region Overrides

		protected override void OnMouseDown(MouseEventArgs e)
		{
			bArrowPressed = bShowSplit && ContextMenuStrip != null && e.Button == MouseButtons.Left && e.X >= Width - iSplitWidth;
			base.OnMouseDown(e);
		}

		protected override void OnClick(EventArgs e)
		{
			if (bArrowPressed)
			{
				bArrowPressed = false;
				ContextMenuStrip.Show(this, new Point(0, Height));
				return;
			}
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!bShowSplit)
				return;

			// A separator line and a small down arrow in the right part of the button.
			int iLeft = Width - iSplitWidth;
			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				e.Graphics.DrawLine(pen, iLeft, 4, iLeft, Height - 5);
			}
			int iMidX = iLeft + iSplitWidth / 2;
			int iMidY = Height / 2;
			Point[] aptArrow = { new Point(iMidX - 3, iMidY - 1), new Point(iMidX + 4, iMidY - 1), new Point(iMidX, iMidY + 3) };
			using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
			{
				e.Graphics.FillPolygon(brush, aptArrow);
			}
		}

		#endregion
	}
}
