/*
 * Marker command with no data; its type alone identifies the request.
 */
using C2Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdChangeViewToHtmlSource : ICmd
    {}
}
