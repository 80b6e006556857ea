/*
 * Command with no parameters and no data; only its type signals the request.
 */
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertSpecialCharacter : ICmd
    {
        public CCmdInsertSpecialCharacter()
        { }
    }
}
