/*
 * Command carrying a font size; the value is fixed at construction and can only be read
 * afterwards.
 */
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdChangeFontSize : ICmd
    {
        private int m_iSize;

        public CCmdChangeFontSize(int iSize)
        {
            m_iSize = iSize;
        }

        public int Size
        {
            get { return m_iSize; }
        }

    }
}
