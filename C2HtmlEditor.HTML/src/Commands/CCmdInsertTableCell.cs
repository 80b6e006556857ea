/*
 * Command carrying a position string set by the constructor, plus the settable ID that ICmdValue
 * requires; the string is stored without validation.
 */
using C2Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertTableCell : ICmdValue, C2Common.ICmd
    {
        public string Place { get; set; }

        public CCmdInsertTableCell(string place)
        {
            Place = place;
        }

        #region ICmdValue Members

        public int ID { get; set; }

        #endregion
    }
}
