/*
 * Command wrapping a hyperlink description given at construction and exposed read-only; a null
 * description is stored and returned unchanged.
 */
using C2Common;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertHyperlink : ICmd
    {
		private IHyperlinkDesc m_desc;

		public CCmdInsertHyperlink(IHyperlinkDesc desc)
        {
			m_desc = desc;
		}

		public IHyperlinkDesc HyperlinkDesc
        {
			get { return m_desc; }
		}
	}
}
