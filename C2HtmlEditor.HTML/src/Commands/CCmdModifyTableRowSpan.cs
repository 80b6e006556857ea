/*
 * Command with no data beyond the settable ID that ICmdValue requires.
 */
using C2Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdModifyTableRowSpan:ICmdValue, ICmd
    {
        #region ICmdValue Members

        public int ID { get; set; }

        #endregion
    }
}
