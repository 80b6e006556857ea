/*
 * Dictionary of SecurityRuleAccessRights keyed by RuleId, so each rule has at most one entry and
 * adding it again replaces the old one. The list and every entry share one CDirtyIndicator:
 * setting DirtyIndicator pushes it onto all entries, and Add attaches it to the entry it stores.
 * Add and Remove flag it before changing the data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common;
using Common;

namespace Settings.Security
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRuleAccessRightsList : IEnumerable<SecurityRuleAccessRights>, Common.IDirtyIndicatorHost
    {
        /// <summary>
        /// Enumeration goes over the dictionary's Values, whose order Dictionary does not
        /// guarantee.
        /// </summary>
        private Dictionary<String, SecurityRuleAccessRights> m_data = new Dictionary<String, SecurityRuleAccessRights>();

        [NonSerialized]
        private CDirtyIndicator m_dirtyIndicator;

        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set
            {
                m_dirtyIndicator = value;
                if (m_data != null)
                {
                    // Every stored entry gets the new value, null included.
                    m_data.ForEach(x => x.Value.DirtyIndicator = value);
                }
            }
        }

        // Need explicit constructors to support serialization and cloning
        protected SecurityRuleAccessRightsList()
        {
        }

        public SecurityRuleAccessRightsList(CDirtyIndicator dirtyIndicator)
        {
            DirtyIndicator = dirtyIndicator;
        }

        public void Add(SecurityRuleAccessRights ruleRights)
        {
            // A null entry throws. An entry with a null or empty RuleId is skipped silently, and
            // nothing is flagged.
            C2Common.Ensure.ParamNotNull(ruleRights, "ruleRights");

            if(String.IsNullOrEmpty(ruleRights.RuleId))
            {
                return;
            }

            if(DirtyIndicator != null)
            {
                DirtyIndicator.IsDirty = true;
            }

            // will add new or replace existing
            m_data[ruleRights.RuleId] = ruleRights;
            // Attaches the list's indicator to the stored entry so its later setter calls flag the
            // same indicator. Example: adding RuleId "7" with CanEdit true, then RuleId "7" with
            // CanEdit false, leaves one entry whose CanEdit is false.
            m_data[ruleRights.RuleId].DirtyIndicator = DirtyIndicator;
        }

        public void Remove(String strRuleId)
        {
            // The flag is raised even when the key is absent. Dictionary.Remove returns false for
            // a missing key and throws for a null one.
            if (DirtyIndicator != null)
            {
                DirtyIndicator.IsDirty = true;
            }
            m_data.Remove(strRuleId);
        }

        public SecurityRuleAccessRights Find(String strRuleId)
        {
            // A missing rule yields null instead of the KeyNotFoundException the indexer would
            // throw.
            if(!m_data.ContainsKey(strRuleId))
            {
                return null;
            }

            return m_data[strRuleId];
        }

        #region IEnumerable<SecurityRuleAccessRights> Members

        public IEnumerator<SecurityRuleAccessRights> GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }

        #endregion

    }
}
