using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
	/// <summary>
	/// Summary description for CCmdReloadHtmlDesingView.	
	/// </summary>
	public class CCmdReloadHtmlDesingView : ICmd
	{
		/// <summary>
		/// Command that carries no data; it only signals a reload of the design view.
		/// </summary>
		public CCmdReloadHtmlDesingView()
		{
		}
	}
}
