/*
 * Named container of placeholder descriptions that can hold nested containers, forming a tree. Add
 * skips items already present, the sort orders only this level's items by display name, and a
 * lookup by name searches this level first, then each subcontainer depth-first in the order they
 * were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using ER.Shared.Settings;

namespace Settings
{
    public class CEditorPlaceholderPrototypes : List<IPlaceholderDesc>, IPlaceholdersPrototypes
    {
        private string m_strName;

        private List<IPlaceholdersPrototypes> m_subcontainers = new List<IPlaceholdersPrototypes>();

        public CEditorPlaceholderPrototypes(string strName)
        {
            m_strName = strName;
        }

        /// <summary>
        /// Hides List.Add rather than overriding it, so calls made through a
        /// List&lt;IPlaceholderDesc&gt; or IList reference skip the duplicate check. Contains
        /// compares items by their Equals.
        /// </summary>
        public new void Add(IPlaceholderDesc item)
        {
            if (!base.Contains(item))
            {
                base.Add(item);
            }
        }

        public void AddSubcontainer(CEditorPlaceholderPrototypes container)
        {
            m_subcontainers.Add(container);
        }

        /// <summary>
        /// Compares display names with the current culture, so the order can change between
        /// cultures. Subcontainers are not sorted.
        /// </summary>
        public void SortItemsAlphabetically()
        {
            base.Sort(Comparer);
        }

        private int Comparer(IPlaceholderDesc x, IPlaceholderDesc y)
        {
            return StringComparer.CurrentCulture.Compare(x.DisplayName, y.DisplayName);
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public IEnumerable<IPlaceholdersPrototypes> SubContainers
        {
            get
            {
                return m_subcontainers;
            }
        }

        /// <summary>
        /// Ignores case, and an item at this level wins over one of the same name in a
        /// subcontainer. Returns null when nothing in the tree matches.
        /// </summary>
        public IPlaceholderDesc FindPlaceholderByName(string strName)
        {
            foreach (IPlaceholderDesc item in this)
            {
                if (string.Compare(item.DisplayName, strName, true) == 0)
                {
                    return item;
                }
            }
            foreach (IPlaceholdersPrototypes c in m_subcontainers)
            {
                IPlaceholderDesc desc = c.FindPlaceholderByName(strName);
                if (desc != null)
                    return desc;
            }
            return null;
        }

        #region IEnumerable<IPlaceholderDesc> Members

        public new IEnumerator<IPlaceholderDesc> GetEnumerator()
        {
            return base.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return base.GetEnumerator();
        }

        #endregion
    }
}
