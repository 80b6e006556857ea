/*
 * Holds lists of rule sets under integer handles: AddRules stores a list and returns a new handle,
 * and RemoveRules hands the list back once and then forgets it. Handles come from a counter shared
 * by all instances, so they keep rising and are not reused.
 */
using System.Collections.Generic;
using ER.Shared.RulesProcessor;
using ER.Shared.Settings;

namespace ER.Engine.Processor
{
    public class CBifurcatedRulesContainer
    {
        private static int m_iLastID = 0 ;
        private object m_syncRoot = new object();
        private Dictionary<int, List<CRulesSet>> m_data = new Dictionary<int, List<CRulesSet>>();

        public int AddRules(List<CRulesSet> list)
        {
            lock (m_syncRoot)
            {
                ++m_iLastID;
                m_data.Add(m_iLastID, list);
                return m_iLastID;
            }
        }

        public List<CRulesSet> RemoveRules(int iSetID)
        {
            lock (m_syncRoot)
            {
                List<CRulesSet> list = null;

                // An unknown or already removed handle yields null, so a second RemoveRules call
                // with the same handle returns null.
                if (m_data.TryGetValue(iSetID, out list))
                {
                    m_data.Remove(iSetID);
                    return list;
                }

                return null;
            }

        }
    }
} 
