/*
 * Command carrying a position string, taken from the constructor's columnSide argument, plus the
 * settable ID that ICmdValue requires; the string is stored without validation.
 */
using System;
using C2Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertTableColumn : ICmdValue, C2Common.ICmd
    {
        public String Place { get; set; }

        public CCmdInsertTableColumn(String columnSide)
        {
            Place = columnSide;
        }

        #region ICmdValue Members
        public int ID { get; set; }
        #endregion
    }
}
