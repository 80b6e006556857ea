/*
 * Paints a color picker with a No color band at the top, a 5 by 5 grid of swatches and an Other
 * band at the bottom, and turns mouse clicks into a selected color. Every mouse move hit-tests the
 * pointer into m_selectedBox and the two band flags, and a repaint draws the highlight from that
 * state. A mouse down then commits whatever the last move found. Painting and hit testing share
 * the swatch geometry fields, so changing one side without the other misplaces clicks. Choosing
 * Other raises ColorPaletteSelected so a handler can supply the color.
 */
namespace C2HtmlEditor.UI
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Telerik.WinControls;
	using Telerik.WinControls.Paint;
	using Telerik.WinControls.Primitives;
	using Telerik.WinControls.UI;

	/// <summary>
	/// Derived RadItem
	/// </summary>
	public class ControlRadItemColor : Telerik.WinControls.RadItem
	{
		private System.ComponentModel.IContainer components;

		private Color m_selectColor = Color.FromArgb(21, 66, 139);
		private Color m_textColor = Color.FromArgb(83, 116, 158);

		/// <summary>
		/// Swatches are 12 px with a 5 px gap, giving a 17 px pitch. The grid starts at (7, 25), so
		/// column i begins at x = 7 + 17i.
		/// </summary>
		private int m_boxSize = 12;
		private int m_margin = 5;

		private int m_locationColorX = 7;
		private int m_locationColorY = 25;

		/// <summary>
		/// Indexed as [column, row]. DrawBoxes uses the first dimension for x, so each inner
		/// initializer array is drawn as one vertical column.
		/// </summary>
		private Color[,] m_colorMatrix;

		// saving selected color
		private Color? m_selectedColor = null;

		// internal flag to change internal complex state
		private bool m_isNoColorSelected;

		// internal flag to change internal complex state
		private bool m_isOtherSelected;

		private Font m_font = new Font("Tahoma", 8, FontStyle.Bold);

		/// <summary>
		/// (-1, -1) means the pointer is over nothing, and (6, 6) marks the No color or Other band.
		/// </summary>
		private Point m_selectedBox = new Point(-1, -1);

		public Color? SelectedColor
		{
			get
			{
				return m_selectedColor;
			}
		}

		public bool IsNoColorSelected
		{
			get
			{
				return m_isNoColorSelected;
			}
		}

		/// <summary>
		/// A handler may overwrite the color through the ref argument, and the new color is kept
		/// only when the handler returns OK.
		/// </summary>
		public delegate DialogResult ColorPaletteSelectedHandler(ref Color color);
		public event ColorPaletteSelectedHandler ColorPaletteSelected;

		public ControlRadItemColor()
		{
			// required by designer
			InitializeComponent();

			// create a matrix
			CreateColorMatrix();
		}

		private void CreateColorMatrix()
		{
			Color[,] colorMatrix = new Color[5, 5] {
										   { C(  0,   0,   0 ), C(128,   0, 128 ), C(128, 255, 128 ), C(255, 255,   0 ), C(255, 128,  64 ) },
										   { C(128,   0,   0 ), C(  0, 128, 128 ), C(160, 160, 164 ), C(  0,   0, 255 ), C(255, 128,   0 ) },
										   { C(  0,  64,   0 ), C(192, 192, 192 ), C(128, 128, 128 ), C(255,   0, 255 ), C(128,  64,   0 ) },
										   { C(128, 128,   0 ), C(192, 220, 192 ), C(255,   0,   0 ), C(  0, 255, 255 ), C( 64, 128, 128 ) },
										   { C(  0,   0, 128 ), C(166, 202, 240 ), C(  0, 255,   0 ), C(255, 255, 255 ), C(128,   0, 255 ) }
									   };
			// assign it
			m_colorMatrix = colorMatrix;
		}

		private Color C(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_selectedBox = GetSelectedBox(e.Location);
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// other is selected!
			if (m_isOtherSelected)
			{
				// White is stored first, so it remains the selection when no handler is attached
				// or the handler cancels.
				m_selectedColor = Color.White;

				if (ColorPaletteSelected != null)
				{
					Color tmpColor = Color.White;

					if (ColorPaletteSelected(ref tmpColor) == DialogResult.OK)
					{
						m_selectedColor = tmpColor;
					}
				}

				return;
			}

			// # no color
			if (m_isNoColorSelected)
			{
				// set color to null
				m_selectedColor = null;
				return;
			}

			// Just select color
			if (m_selectedBox.X > -1 && m_selectedBox.Y > -1)
			{
				// Hit testing produces these indexes. For example, pointer (45, 60) gives column
				// (45-7)/17 = 2 and row (60-25)/17 = 2, which picks m_colorMatrix[2, 2].
				m_selectedColor = m_colorMatrix[m_selectedBox.X, m_selectedBox.Y];
			}
		}

		private Point GetSelectedBox(Point mouseLocation)
		{
			int p_X = -1;
			int p_Y = -1;

			// in "no color"?
			bool noColor = false;

			// in "other"?
			bool other = false;

			// Rows 0 to 23 form the No color band, which is covered by the frame drawn at y 3 with
			// height 18.
			if (mouseLocation.Y >= 0 && mouseLocation.Y <= 23)
			{
				noColor = true;
				p_X = 6;
				p_Y = 6;
			}

			// calculate range for y
			if (mouseLocation.Y >= m_locationColorY &&
				mouseLocation.Y <= ((m_colorMatrix.GetLength(1) - 1) * (m_boxSize + m_margin)) + m_locationColorY + m_boxSize)
			{
				// Swatch rows span y 25 to 4*17 + 25 + 12 = 105. Gaps between boxes round down to
				// the row above, so y = 40 gives row 0.
				p_Y = (mouseLocation.Y - m_locationColorY) / (m_boxSize + m_margin);
			}
			else if (mouseLocation.Y >= 107 && mouseLocation.Y <= 140)
			{
				// y 107 to 140 is the Other band. y 24 and y 106 fall in no region and leave (-1,
				// -1).
				other = true;
				p_X = 6;
				p_Y = 6;
			}

			// calculate range for x
			if (!other && !noColor)
			{
				// The grid's right edge is 4*17 + 7 + 12 = 87. Division truncates toward zero, so
				// x from 0 to 6 also yields column 0, while x of -10 or less gives -1 and is
				// rejected.
				if (mouseLocation.X < ((m_colorMatrix.GetLength(0) - 1) * (m_boxSize + m_margin)) + m_locationColorX + m_boxSize)
				{
					int rangeCheck = ((mouseLocation.X - m_locationColorX) / (m_boxSize + m_margin));

					if (rangeCheck >= 0 && rangeCheck <= m_boxSize)
					{
						p_X = (mouseLocation.X - m_locationColorX) / (m_boxSize + m_margin);
					}
				}
			}

			// OnMouseDown and DrawSelectedBox read these flags, so they reflect the latest mouse
			// move.
			m_isNoColorSelected = noColor;
			m_isOtherSelected = other;

			return new Point(p_X, p_Y);
		}

		#region Overrides

		protected override void PaintOverride(IGraphics screenRadGraphics, Rectangle clipRectangle, float angle,
			SizeF scale, bool useRelativeTransformation)
		{
			// The highlight is drawn last so it sits on top of the swatches and labels.
			base.PaintOverride(screenRadGraphics, clipRectangle, angle, scale, useRelativeTransformation);
			DrawBoxes(screenRadGraphics);

			screenRadGraphics.DrawString("No color", new RectangleF(20, 5, 150, 30), m_font, m_textColor, ContentAlignment.MiddleCenter, new StringFormat(), Orientation.Horizontal, false);
			screenRadGraphics.DrawRectangle(new Rectangle(2, 3, this.Size.Width - 5, 18), m_textColor);

			screenRadGraphics.DrawString("Other", new RectangleF(30, 110, 150, 30), m_font, m_textColor, ContentAlignment.MiddleCenter, new StringFormat(), Orientation.Horizontal, false);
			screenRadGraphics.DrawLine(m_textColor, 2, 107 + 2, this.Size.Width - 5, 107 + 2);

			DrawSelectedBox(screenRadGraphics);
		}

		private void DrawSelectedBox(Telerik.WinControls.Paint.IGraphics graphics)
		{
			if (m_selectedBox.X > -1 && m_selectedBox.Y > -1)
			{
				if (m_isNoColorSelected)
				{
					graphics.DrawRectangle(new Rectangle(2, 3, this.Size.Width - 5, 18),
						Color.FromArgb(255, 227, 149), PenAlignment.Inset, 12);

					graphics.DrawRectangle(new Rectangle(2, 3, this.Size.Width - 5, 18),
						Color.FromArgb(242, 149, 54));

					graphics.DrawRectangle(new Rectangle(4, 5, this.Size.Width - 9, 14),
						Color.FromArgb(172, 172, 172));

					// draw, just like not selected
					graphics.DrawString("No color", new RectangleF(20, 5, 150, 30), m_font, m_textColor, ContentAlignment.MiddleCenter, new StringFormat(), Orientation.Horizontal, false);
				}
				else if (m_isOtherSelected)
				{
					graphics.DrawRectangle(new Rectangle(2, 107, this.Size.Width - 5, 18),
						Color.FromArgb(255, 227, 149), PenAlignment.Inset, 12);

					graphics.DrawLine(Color.FromArgb(172, 172, 172), 4, 109, this.Size.Width - 5, 109);

					// draw, just like not selected
					graphics.DrawString("Other", new RectangleF(30, 110, 150, 30), m_font, m_textColor, ContentAlignment.MiddleCenter, new StringFormat(), Orientation.Horizontal, false);
				}
				else
				{
					// Draws a 15 px frame starting 2 px before the swatch. For box (2, 2) the
					// frame sits at (39, 57).
					graphics.DrawRectangle(new Rectangle(m_selectedBox.X * (m_boxSize + m_margin) + m_locationColorX - 2,
						m_selectedBox.Y * (m_boxSize + m_margin) + m_locationColorY - 2, 15, 15), m_selectColor);
				}
			}
		}

		private void DrawBoxes(Telerik.WinControls.Paint.IGraphics graphics)
		{
			for (int i = 0; i < m_colorMatrix.GetLength(0); i++)
			{
				for (int j = 0; j < m_colorMatrix.GetLength(1); j++)
				{
					// A grey 14 px square 1 px outside each swatch is drawn first, then the 12 px
					// swatch itself. Both use a pen as wide as the box.
					graphics.DrawRectangle(new Rectangle(
						i * (m_boxSize + m_margin) + m_locationColorX - 1,
						j * (m_boxSize + m_margin) + m_locationColorY - 1, m_boxSize + 2, m_boxSize + 2),
						Color.FromArgb(172, 172, 172), PenAlignment.Inset, m_boxSize);

					graphics.DrawRectangle(new Rectangle(
						i * (m_boxSize + m_margin) + m_locationColorX,
						j * (m_boxSize + m_margin) + m_locationColorY, m_boxSize, m_boxSize),
						m_colorMatrix[i, j], PenAlignment.Inset, m_boxSize);
				}
			}
		}

		#endregion Overrides

		#region Component Designer generated code

		/// <summary>
		/// The bands and the grid use fixed coordinates, so these sizes do not move them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(50, 128);
			this.MinSize = new System.Drawing.Size(50, 128);
		}

		#endregion Component Designer generated code
	}
}
