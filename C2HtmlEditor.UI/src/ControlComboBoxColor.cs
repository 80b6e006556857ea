/*
 * Combo box whose drop-down holds a single color-palette item. When the palette's Other entry is
 * clicked, the item calls back here. A color dialog is shown and, on OK, the chosen color is
 * stored and passed to any OnColorSelected subscribers.
 */
namespace C2HtmlEditor.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Telerik.WinControls;
	using Telerik.WinControls.UI;

	public partial class ControlComboBoxColor : Telerik.WinControls.UI.RadComboBox
	{
		private System.ComponentModel.IContainer components;

		private ControlRadItemColor radItem;

		private Color m_selectedColor;

		public delegate void ColorSelectedHandler(Color color);
		public event ColorSelectedHandler OnColorSelected;

		private void SetText(string text)
		{
			RadComboBoxElement comboboxElement = (RadComboBoxElement)GetChildAt(0);
			comboboxElement.Text = text;

			// Walks a fixed element path (child 0, then 2, then 0) to the inner text box. The cast
			// throws if the element tree has a different shape.
			RadTextBoxElement textboxElement = (RadTextBoxElement)GetChildAt(0).GetChildAt(2).GetChildAt(0);
			textboxElement.Text = text;

			this.Text = text;
		}

		public Color SelectedColor
		{
			get
			{
				// SystemColors.Control is treated as no color, so callers receive Color.Empty
				// instead of it.
				if (m_selectedColor == SystemColors.Control)
				{
					return Color.Empty;
				}

				return m_selectedColor;
			}
			set
			{
				m_selectedColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Returns Cancel without touching the ref color when the dialog is dismissed, so the
		/// palette item keeps its own fallback value.
		/// </summary>
		private DialogResult radItem_ColorPaletteSelected(ref Color color)
		{
			// Closes the drop-down before the modal color dialog is shown.
			this.CloseDropDown();

			using (RadColorDialog dlgColor = new RadColorDialog())
			{
				// Text
				dlgColor.ColorDialogForm.Text = "Colors";

				// Icon
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFormInsertPicture));
				// The dialog's icon is borrowed from the CFormInsertPicture form's resources.
				dlgColor.ColorDialogForm.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

				if (dlgColor.ShowDialog() != DialogResult.OK)
				{
					return DialogResult.Cancel;
				}

				this.Text = "";
				color = dlgColor.SelectedColor;
				m_selectedColor = dlgColor.SelectedColor;

				// for color saving for fonts
				if (OnColorSelected != null)
				{
					OnColorSelected(color);
				}
			}

			return DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.radItem = new C2HtmlEditor.UI.ControlRadItemColor();
			this.SuspendLayout();

			radItem.Click += new System.EventHandler(this.radItem_Click);
			radItem.ColorPaletteSelected += new ControlRadItemColor.ColorPaletteSelectedHandler(this.radItem_ColorPaletteSelected);

			this.Items.Add(radItem);
			this.DropDownWidth = 95;
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
