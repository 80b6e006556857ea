/*
 * Defines the Tenant data contract and TenantsCollection, a list wrapper the serializer can both
 * write and rebuild. A Tenant is a name plus an LDAP property name, a property value and a
 * comparison type. TenantsCollection keeps a private List<Tenant> and exposes Add, Count and
 * enumeration. Collection-contract serialization reads items through enumeration and refills an
 * instance through Add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Advanced
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Tenant
    {
        [DataMember]
        public string Name {get;set;}
        [DataMember]
        public string LdapPropertyName {get;set;}
        [DataMember]
        public string PropertyValue {get;set;}
        [DataMember]
        public C2Common.AD.EnumComparsionType ComparisonType { get; set; }

        public Tenant() {}
        public Tenant(string strName, string strLdapPropertyName, string strPropertyValue, C2Common.AD.EnumComparsionType comparisonType)
        {
            Name = strName;
            LdapPropertyName = strLdapPropertyName;
            PropertyValue = strPropertyValue;
            ComparisonType = comparisonType;
        }
    }

    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class TenantsCollection: IEnumerable<Tenant>
    {
        private List<Tenant> m_data = new List<Tenant>();

        public TenantsCollection() { }
        /// <summary>
        /// A null sequence gives an empty collection instead of throwing; the items are copied into
        /// the private list once, at construction.
        /// </summary>
        public TenantsCollection(IEnumerable<Tenant> items)
        {
            if (items != null)
            {
                m_data.AddRange(items);
            }
        }

        /// <summary>
        /// Appends without any check, so null and duplicate tenants are kept.
        /// </summary>
        public void Add(Tenant tenant)
        {
            m_data.Add(tenant);
        }

        public int Count { get { return m_data.Count; } }

        public IEnumerator<Tenant> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        /// <summary>
        /// Non-generic enumerator required by IEnumerable; it returns the same list enumerator as
        /// the generic version.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }
    }
}
