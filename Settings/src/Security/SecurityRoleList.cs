/*
 * Keeps SecurityRole objects in a list treated as keyed by role ID. Add replaces an existing role
 * that has the same ID instead of appending, while Find and Remove(String) look roles up by ID.
 * Enumeration follows insertion order, and a replaced role keeps its original slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Settings.Security
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(SecurityUser))]
    [KnownType(typeof(SecurityGroup))]
    [KnownType(typeof(SecurityExternalUser))]
    public class SecurityRoleList : IEnumerable<SecurityRole>
    {
        private List<SecurityRole> m_data = new List<SecurityRole>();

        public SecurityRoleList()
        {
        }

        /// <summary>
        /// AddRange copies the roles without any ID check, so duplicate IDs in the sequence are
        /// kept, unlike with Add. A null sequence gives an empty list.
        /// </summary>
        public SecurityRoleList(IEnumerable<SecurityRole> data)
        {
            if (data != null)
            {
                m_data.AddRange(data);
            }
        }

        public void Add(SecurityRole desc)
        {
            // Example: with roles "a" and "b" stored, adding a new object whose ID is "b"
            // overwrites index 1, and Count stays 2.
            int nIndex = m_data.FindIndex(x => x.ID == desc.ID);
            if (nIndex >= 0)
            {
                // the role already exists - replace
                m_data[nIndex] = desc;
            }
            else
            {
                m_data.Add(desc);
            }
        }

        public void Remove(SecurityRole desc)
        {
            // List.Remove uses Equals, and SecurityRole overrides nothing here, so the match is by
            // reference. An absent role is a no-op.
            m_data.Remove(desc);
        }

        public void Remove(String strId)
        {
            // Takes the first role with this ID. When none matches, desc is null, which
            // List.Remove simply reports as not found.
            SecurityRole desc = m_data.Where(x => x.ID == strId).FirstOrDefault();
            Remove(desc);
        }

        public int Count
        {
            get { return m_data.Count; }
        }

        public SecurityRole Find(String strId)
        {
            // Returns the first role whose ID equals strId, or null when none matches.
            SecurityRole desc = m_data.Find(role =>
                                        {
                                            return role.ID == strId;
                                        }
                                        );
            return desc;
        }
        #region IEnumerable<SecurityRole> Members

        public IEnumerator<SecurityRole> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }

}
