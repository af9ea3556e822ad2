using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A group box that, with DrawBox false, draws only its caption and no frame.
	/// </summary>
	public class GroupBox : System.Windows.Forms.GroupBox
	{
		private bool bDrawBox = true;

		public GroupBox()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		[DefaultValue(true)]
		public bool DrawBox
		{
			get { return bDrawBox; }
			set
			{
				bDrawBox = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (bDrawBox)
			{
				base.OnPaint(e);
				return;
			}

			TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 0), Enabled ? ForeColor : SystemColors.GrayText);
		}
	}
}
