/*
 * Combo box item that carries a phrase type along with its text and image.
 */
using C2WinUI;
using Settings.Phrases;
using System.Drawing;

namespace PhrasesEditor
{
	internal class CComboBoxItemType: CComboBoxItem
	{
		public EnumPhraseType Type { get; set; }

		public CComboBoxItemType(string strText, Image image, EnumPhraseType type) : base(strText, image)
		{
			Type = type;
		}
	}
}
