// Stand-in for the maker's EWS proxy (C2EWS): a message found or updated.
using System.Collections.Generic;

namespace C2EWS
{
    /// <summary>
    /// A message: its identity and the asked-for extended properties it holds.
    /// </summary>
    public class CMessage
    {
        public CMessage(CItem item, List<CExtendedProperty> extendedProperties)
        {
            Item = item;
            ExtendedProperties = extendedProperties;
        }

        public CItem Item { get; private set; }

        public List<CExtendedProperty> ExtendedProperties { get; private set; }
    }
}
