using C2Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.HTML;
using Common;

namespace HtmlEditorHtml.Tests
{
    /// <summary>
    /// Puts the caret of a source view and sends it commands, as its menus do.
    /// </summary>
    internal class CControlHtmlSourceViewDriver
    {
        private readonly CControlHtmlSourceView m_view;

        public CControlHtmlSourceViewDriver(CControlHtmlSourceView view)
        {
            m_view = view;
        }

        public void InsertAt(string strAfter, IPlaceholderDesc placeholder)
        {
            m_view.Selection.Start = m_view.Text.IndexOf(strAfter) + strAfter.Length;
            m_view.Selection.Length = 0;
            Command(new CCmdInsertPlaceholder(placeholder));
        }

        public void Command(ICmd cmd)
        {
            m_view.ProcessCommand(this, cmd);
        }
    }
}
