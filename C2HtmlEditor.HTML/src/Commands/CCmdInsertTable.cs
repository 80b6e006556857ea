/*
 * Command wrapping a table description given at construction and exposed read-only; a null
 * description is stored and returned unchanged.
 */
using C2Common;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertTable : ICmd
    {
		private ITableDesc m_tableDesc;

        public CCmdInsertTable(ITableDesc desc)
        {
			m_tableDesc = desc;
		}

		public ITableDesc TableDesc
        {
			get { return m_tableDesc; }
		}
	}
}
