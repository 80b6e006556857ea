/*
 * Distinguished-name user filter that adds no members of its own.
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserOrganizationalUnit : FilterUserDistinguishedNameBased
    {
        public FilterUserOrganizationalUnit() : base()
        { }

        public FilterUserOrganizationalUnit(CDistinguishedName dn, EnumPersonType personType)
            : base(dn, personType)
        {}
    }
}
