using C2Common;
using Common;

namespace C2HtmlEditor.Common.Commands
{
    /// <summary>
    /// Asks the active view to insert a placeholder made from the prototype.
    /// </summary>
    public class CCmdInsertPlaceholder : ICmd
    {
        private readonly IPlaceholderDesc m_prototype;

        public CCmdInsertPlaceholder(IPlaceholderDesc prototype)
        {
            m_prototype = prototype;
        }

        public IPlaceholderDesc PlaceholderDescPrototype
        {
            get { return m_prototype; }
        }
    }
}
