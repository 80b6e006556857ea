/*
 * Distinguished-name user filter that adds no members of its own.
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserIsMemberOfGroup : FilterUserDistinguishedNameBased
    {
        public FilterUserIsMemberOfGroup() : base()
        {}

        public FilterUserIsMemberOfGroup(CDistinguishedName dn, EnumPersonType personType)
            : base(dn, personType)
        {}
    }
}
