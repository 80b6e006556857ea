/*
 * Command carrying a position string in Where, set by the constructor, plus the settable ID that
 * ICmdValue requires; the string is stored without validation.
 */
using System;
using C2Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertTableRow : ICmdValue, C2Common.ICmd
    {
        public String Where { get; set; }

        public CCmdInsertTableRow(String where)
        {
            Where = where;
        }

        #region ICmdValue Members

        public int ID { get; set; }

        #endregion
    }
}
