/*
 * Stores sets of rules under integer IDs, so a caller can keep only the ID and later take the set
 * back. AddRules hands out the ID, and RemoveRules returns and discards the set in one locked
 * step, so each ID gives its set back once.
 */
using System.Collections.Generic;
using ER.Shared.Settings;

namespace ER.Engine.Processor
{
    public class CSecureItemsRulesContainer
    {
        /// <summary>
        /// Static, so the counter is shared by every instance. IDs start at 1 because the increment
        /// runs before the first Add.
        /// </summary>
        static int m_iLastID;

        private object m_syncRoot = new object();
        private Dictionary<int, IEnumerable<IRule>> m_data = new Dictionary<int, IEnumerable<IRule>>();

        public int AddRules(IEnumerable<IRule> rules)
        {
            lock (m_syncRoot)
            {
                m_iLastID++;
                m_data.Add(m_iLastID, rules);
                return m_iLastID;
            }
        }

        /// <summary>
        /// Returns null for an unknown ID or one that was already removed.
        /// </summary>
        public IEnumerable<IRule> RemoveRules(int iSetID)
        {
            lock (m_syncRoot)
            {
                IEnumerable<IRule> rules = null;
                if (m_data.TryGetValue(iSetID, out rules))
                {
                    m_data.Remove(iSetID);
                    return rules;
                }
                return null;
            }
        }


    }
}
