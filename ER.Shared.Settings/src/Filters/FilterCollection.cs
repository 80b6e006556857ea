/*
 * A filter that holds an ordered list of other filters, so filters can nest, and is valid only
 * when every child is valid. It is serialized as a collection through its enumerator and Add. The
 * KnownType list names the filter types the serializer may meet among the elements.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(FilterNot))]
    [KnownType(typeof(FilterOr))]
    [KnownType(typeof(FilterCollection))]
    [KnownType(typeof(FilterUserOrganizationalUnit))]
    [KnownType(typeof(FilterUserInternal))]
    [KnownType(typeof(FilterUserExternal))]
    [KnownType(typeof(FilterUserIsAdUser))]
    [KnownType(typeof(FilterUserIsMemberOfGroup))]
    [KnownType(typeof(FilterUserAdProperty))]
    [KnownType(typeof(FilterUserSmtpAddress))]
    [KnownType(typeof(FilterUserDisabled))]
    [KnownType(typeof(Filter))]
    public class FilterCollection : Filter, IEnumerable<Filter>
    {
        public FilterCollection()
        {
        }

        public FilterCollection(Filter filter)
        {
            m_filters.Add(filter);
        }

        /// <summary>
        /// A null sequence gives an empty collection.
        /// </summary>
        public FilterCollection(IEnumerable<Filter> filters)
        {
            if (filters != null)
            {
                m_filters.AddRange(filters);
            }
        }

        /// <summary>
        /// Unlike the sequence constructor, a null array throws in AddRange.
        /// </summary>
        public FilterCollection(params Filter[] filters)
        {
            m_filters.AddRange(filters);
        }

        /// <summary>
        /// The list is exposed by reference, so changes through it act on this collection directly.
        /// It may be replaced, even with null.
        /// </summary>
        public List<Filter> Filters
        {
            get { return m_filters; }
            set { m_filters = value; }
        }

        public void Add(Filter filter)
        {
            m_filters.Add(filter);
        }

        public bool Remove(Filter filter)
        {
            return m_filters.Remove(filter);
        }

        /// <summary>
        /// Uses an is test, so derived types are removed too: T = FilterUserDistinguishedNameBased
        /// removes the AD user, group and organizational unit filters.
        /// </summary>
        public void RemoveItemsOfType<T>()
        {
            m_filters.RemoveAll(filter => filter is T);
        }

        /// <summary>
        /// An index outside 0..Count-1 throws.
        /// </summary>
        public Filter this[int iIndex]
        {
            get { return m_filters[iIndex]; }
        }

        public int Count
        {
            get { return m_filters.Count; }
        }

        private List<Filter> m_filters = new List<Filter>();

        #region IEnumerable<Filter> Members

        public IEnumerator<Filter> GetEnumerator()
        {
            return m_filters.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_filters.GetEnumerator();
        }

        #endregion

        #region Validity

        /// <summary>
        /// An empty collection is valid, and a null list is not. A null entry makes the call throw,
        /// and the walk stops at the first invalid child.
        /// </summary>
        public override bool IsValid()
        {
            if (m_filters == null)
            {
                return false;
            }

            foreach (Filter filter in m_filters)
            {
                if (!filter.IsValid())
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
