/*
 * Command holding the selected-object description passed to its constructor; the property stays
 * settable, so a handler can replace it later.
 */
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdHighlightOffHtmlElement : ICmdBackground, C2Common.ICmd
    {
        #region ICmdBackground Members

        public ISelectedObjectDesc SelectedObject { get; set; }

        public CCmdHighlightOffHtmlElement(ISelectedObjectDesc o)
        {
            SelectedObject = o;
        }
 
        #endregion
    }
}
