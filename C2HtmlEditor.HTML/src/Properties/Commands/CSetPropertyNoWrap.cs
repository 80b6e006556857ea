/*
 * Property-change action that writes Set into a table cell's noWrap flag. Proceed does nothing
 * when the element is not an IHTMLTableCell. Set can still be changed after construction.
 */
using C2HtmlEditor.Common;
using mshtml;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CSetPropertyNoWrap:IPropertyChangeAction
    {
        public bool Set { get; set; }

        public CSetPropertyNoWrap(bool set)
        {
            Set = set;
        }

        public void Proceed(object element)
        {
            var cell = element as IHTMLTableCell;
            if (cell == null)
                return;
            cell.noWrap = Set;
        }
    }
}
