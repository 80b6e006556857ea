// Stand-in for the maker's EWS proxy (C2EWS): a MAPI named property.
using System;

namespace C2EWS
{
    /// <summary>
    /// A named extended property (property set, name, MAPI type) with its value as text.
    /// </summary>
    public class CExtendedProperty
    {
        public CExtendedProperty(Guid propertySetId, string strPropertyName, string strPropertyType, string strPropertyValue)
        {
            PropertySetId = propertySetId;
            PropertyName = strPropertyName;
            PropertyType = strPropertyType;
            PropertyValue = strPropertyValue;
        }

        internal Guid PropertySetId { get; private set; }

        public string PropertyName { get; private set; }

        internal string PropertyType { get; private set; }

        public string PropertyValue { get; private set; }
    }
}
