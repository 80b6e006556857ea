using System.Windows.Forms;
using mshtml;


namespace C2HtmlEditor.HTML.DesignView.ContextMenu
{
	/// <summary>  
	/// Container fuer das Ergebnis von queryCommandEnabled
	/// </summary>
	public class CContextMenuState
	{
		#region properties
		
		/// <summary>
		/// Kann Text ausgeschnitten werden?
		/// </summary>
		public bool EnableCut { get; set; }


		/// <summary>
		/// Kann Text kopiert werden?
		/// </summary>
		public bool EnableCopy { get; set; }

		/// <summary>
		/// Kann Text eingefuegt werden?
		/// </summary>
		public bool EnablePaste { get; set; }

		/// <summary>
		/// Kann der letzte Schritt rueckgaengig gemacht werden?
		/// </summary>
		public bool CanUndo { get; set; }

		/// <summary>
		/// Kann ein rueckgaengig gemachter Schritt wiederholt werden?
		/// </summary>
		public bool CanRedo { get; set; }

		#endregion


		#region methods

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="domDoc">HTML-Document</param>
		public CContextMenuState(IHTMLDocument2 domDoc)
		{
			// Set all flags explicitly before the null check so the early return leaves a defined
			// state.
			EnableCopy = false;
			EnableCut = false;
			EnablePaste = false;
			CanUndo = false;
			CanRedo = false;

			// With no document, return here so every command stays reported as unavailable; the
			// false defaults above are what the context menu then sees.
			if(domDoc == null)
				return;

			// Each flag is a snapshot taken at construction and is not refreshed later, so a new
			// instance is needed whenever the menu opens.
			EnableCopy = domDoc.queryCommandEnabled("Copy");
			EnableCut = domDoc.queryCommandEnabled("Cut");
			EnablePaste = domDoc.queryCommandEnabled("Paste");
			CanUndo = domDoc.queryCommandEnabled("Undo");
			CanRedo = domDoc.queryCommandEnabled("Redo");
		}


		#endregion

	}
}
