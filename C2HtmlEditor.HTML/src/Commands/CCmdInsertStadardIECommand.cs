/*
 * Command naming one browser editing command by a string; the name is stored unchanged at
 * construction and can only be read through CommandName.
 */
using System;
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertStadardIECommand : ICmd
    {
        private String m_strCommandName;


        public CCmdInsertStadardIECommand(String strCommandName)
        {
            m_strCommandName = strCommandName;
        }


        public String CommandName
        {
            get { return m_strCommandName; }
        }
       
    }
}
