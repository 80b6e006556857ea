/*
 * Pairs a command name with an argument object; both are fixed at construction and exposed
 * read-only. The value can be of any type or null, and no conversion is applied to it.
 */
using System;
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertStadardIECommandValue : ICmd
    {
        private Object m_value;
        private String m_strCommandName;


        public CCmdInsertStadardIECommandValue(String strCommandName, Object objValue)
        {
            m_strCommandName = strCommandName;
            m_value = objValue;
        }


        public Object Value
        {
            get { return m_value; }
        }


        public String CommandName
        {
            get { return m_strCommandName; }
        }
        
    }
}
