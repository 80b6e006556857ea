/*
 * Serializable wrapper around a List of ISecurityDesc that exposes only Add, Remove, Count and
 * enumeration. An Add method together with IEnumerable is what lets the class serialize as a
 * collection contract, and enumeration follows insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Security.Deprecated
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityDescList : IEnumerable<ISecurityDesc>
    {
        private List<ISecurityDesc> m_data = new List<ISecurityDesc>();

        public SecurityDescList()
        {
        }

        /// <summary>
        /// A null sequence gives an empty list. Otherwise the items are copied in, so later changes
        /// to the source do not affect this list.
        /// </summary>
        public SecurityDescList(IEnumerable<ISecurityDesc> data)
        {
            if (data != null)
            {
                m_data.AddRange(data);
            }
        }

        public void Add(ISecurityDesc desc)
        {
            // Neither null nor duplicate entries are rejected.
            m_data.Add(desc);
        }

        public void Remove(ISecurityDesc desc)
        {
            // Removes only the first entry equal to desc. An absent entry leaves the list
            // unchanged.
            m_data.Remove(desc);
        }

        public int Count
        {
            get { return m_data.Count; }
        }

        #region IEnumerable<ISecurityDesc> Members

        public IEnumerator<ISecurityDesc> GetEnumerator()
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
