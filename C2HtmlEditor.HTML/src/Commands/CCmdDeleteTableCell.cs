/*
 * Command with no data beyond the settable integer ID that ICmdValue requires.
 */
using C2Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdDeleteTableCell : ICmdValue, C2Common.ICmd
    {
        #region ICmdValue Members

        public int ID { get; set; }

        #endregion
    }
}
