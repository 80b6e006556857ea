/*
 * User filter with no data beyond the person type, always valid.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserDisabled : FilterUser
    {
        public FilterUserDisabled() : base()
        { }

        public FilterUserDisabled (EnumPersonType personType) : base (personType)
        {}        
    }
}
