/*
 * Command carrying the selected-object description given at construction; the property stays
 * settable afterwards.
 */
using C2HtmlEditor.Common;
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
	public class CCmdSelectHtmlElement:ICmd
	{
		public ISelectedObjectDesc SelectedObject { get;set; }

		public CCmdSelectHtmlElement(ISelectedObjectDesc o)
		{
			SelectedObject = o;
		}
	}
}
