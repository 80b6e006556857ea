/*
 * Wraps document edits made while an instance is alive in one undo unit. The constructor calls
 * BeginUndoUnit and Dispose calls the matching EndUndoUnit.
 */
using System;
using C2Common ;

using C2HtmlEditor.Common.Commands ;

namespace C2HtmlEditor.HTML
{
    public class CMarkupService : IDisposable
    {
        private mshtml.IMarkupServices2 m_service;
        private bool m_enableMarkupService = true;

	    public CMarkupService(ICmd command , mshtml.IHTMLDocument2 document)
        {
				// Undo and redo commands open no unit, and clearing the flag makes Dispose skip
				// EndUndoUnit.
				if(command is CCmdUndoRedo)
				{
					m_enableMarkupService = false;
					return;
				}
            m_service = document as mshtml.IMarkupServices2;
				// A document that lacks IMarkupServices2 leaves m_service null, so Dispose does
				// nothing.
				if(m_service == null)
					return;
            ushort id = 0;
            m_service.BeginUndoUnit(ref id);
	    }

        public void Dispose()
        {
				if(!m_enableMarkupService 
					|| m_service == null)
					return ;
            m_service.EndUndoUnit();
        }
    }
}
