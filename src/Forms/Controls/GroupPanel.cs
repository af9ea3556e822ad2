using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// A container with a caption bar painted from StartColor to EndColor. With ShowClose, a glyph
	/// at the right of the caption toggles Closed, which collapses the panel to its caption and
	/// back and raises HeightChanged with the change in pixels.
	/// </summary>
	public class GroupPanel : Panel
	{
		#region Member Variables

		/// <summary>
		/// Height of the caption bar; the children of the designer code start just below it.
		/// </summary>
		private const int iCaptionHeight = 20;
		private const int iGlyphSize = 12;

		private Color colorStart = SystemColors.Control;
		private Color colorEnd = SystemColors.ControlLightLight;
		private bool bShowClose = true;
		private bool bClosed = false;
		/// <summary>
		/// The height to return to when the panel is opened again.
		/// </summary>
		private int iOpenHeight;

		#endregion

		#region Events

		public event HeightChangedHandler HeightChanged;

		#endregion

		#region Constructor

		public GroupPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		#endregion

		#region Properties

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				Invalidate();
			}
		}

		public Color StartColor
		{
			get { return colorStart; }
			set
			{
				colorStart = value;
				Invalidate();
			}
		}

		public Color EndColor
		{
			get { return colorEnd; }
			set
			{
				colorEnd = value;
				Invalidate();
			}
		}

		[DefaultValue(true)]
		public bool ShowClose
		{
			get { return bShowClose; }
			set
			{
				bShowClose = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public bool Closed
		{
			get { return bClosed; }
			set
			{
				if (value == bClosed)
					return;

				int iWas = Height;
				bClosed = value;
				if (bClosed)
				{
					iOpenHeight = Height;
					Height = iCaptionHeight;
				}
				else
				{
					Height = iOpenHeight;
				}
				Invalidate();

				if (HeightChanged != null)
					HeightChanged(this, Height - iWas);
			}
		}

		#endregion

		#region Painting and Mouse

		private Rectangle GlyphBounds
		{
			get { return new Rectangle(Width - iGlyphSize - 4, (iCaptionHeight - iGlyphSize) / 2, iGlyphSize, iGlyphSize); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Width <= 0)
				return;

			Rectangle rectCaption = new Rectangle(0, 0, Width, iCaptionHeight);
			using (LinearGradientBrush brush = new LinearGradientBrush(rectCaption, colorStart, colorEnd, LinearGradientMode.Horizontal))
			{
				e.Graphics.FillRectangle(brush, rectCaption);
			}
			using (Font fontCaption = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, Text, fontCaption, new Rectangle(3, 0, Width - 6, iCaptionHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}

			if (bShowClose)
			{
				// A chevron pointing up while open (click to collapse) and down while closed.
				Rectangle rect = GlyphBounds;
				int iMidX = rect.Left + rect.Width / 2;
				int iTop = rect.Top + 3;
				int iBottom = rect.Bottom - 3;
				using (Pen pen = new Pen(ForeColor, 2))
				{
					e.Graphics.DrawRectangle(Pens.Gray, rect);
					if (bClosed)
						e.Graphics.DrawLines(pen, new Point[] { new Point(rect.Left + 3, iTop), new Point(iMidX, iBottom), new Point(rect.Right - 3, iTop) });
					else
						e.Graphics.DrawLines(pen, new Point[] { new Point(rect.Left + 3, iBottom), new Point(iMidX, iTop), new Point(rect.Right - 3, iBottom) });
				}
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (bShowClose && e.Button == MouseButtons.Left && GlyphBounds.Contains(e.Location))
				Closed = !Closed;
		}

		#endregion
	}
}
