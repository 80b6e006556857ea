namespace C2HtmlEditor.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The half of the colour picker that builds it, takes the palette's click and shows the chosen
	/// colour as a swatch in the box.
	/// </summary>
	public partial class ControlComboBoxColor
	{
		public ControlComboBoxColor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A click on a palette box chooses its colour, on "No color" none; "Other" has chosen already,
		/// through the colour dialog, and closed the drop-down before this.
		/// </summary>
		private void radItem_Click(object sender, EventArgs e)
		{
			this.CloseDropDown();

			if (radItem.IsNoColorSelected || radItem.SelectedColor == null)
			{
				m_selectedColor = Color.Empty;
				SetText("  No Color");
			}
			else
			{
				m_selectedColor = radItem.SelectedColor.Value;
				SetText("");
			}

			if (OnColorSelected != null)
			{
				OnColorSelected(SelectedColor);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (SelectedColor == Color.Empty)
			{
				return;
			}

			Rectangle swatch = new Rectangle(4, 4, Width - 26, Height - 8);
			using (Brush brush = new SolidBrush(m_selectedColor))
			{
				e.Graphics.FillRectangle(brush, swatch);
			}
			e.Graphics.DrawRectangle(Pens.Gray, swatch);
		}
	}
}
