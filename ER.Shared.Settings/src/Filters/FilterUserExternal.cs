/*
 * User filter with no data beyond the person type, always valid.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserExternal : FilterUser
    {
        public FilterUserExternal() : base()
        { }

        public FilterUserExternal(EnumPersonType personType) : base(personType)
        {}
    }
}
