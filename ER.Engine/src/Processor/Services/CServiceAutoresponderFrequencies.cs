/*
 * Caches one CAutoresponderFrequencies per autoresponder action ID, so repeated runs of the same
 * action share one frequency tracker. A tracker is created on the first request for an ID and kept
 * until Reset clears the whole cache.
 */
using Common;
using Settings.Actions;
using System.Collections.Generic;

namespace ER.Engine.Processor.Services
{
    public class CServiceAutoresponderFrequencies : IService
    {
        private object m_syncRoot = new object();

        private Dictionary<string, CAutoresponderFrequencies> m_data = new Dictionary<string, CAutoresponderFrequencies>();

        private bool m_bSwitchedOn = true;

        public CServiceAutoresponderFrequencies()
        {
        }

        /// <summary>
        /// The limit arguments are used only when the ID is not cached yet. For example, if an
        /// earlier call passed max 3 and a later call for the same ID passes max 5, the later call
        /// still gets the max-3 container.
        /// </summary>
        public CAutoresponderFrequencies GetFrequenciesContainer(string strActionID, int iMaxFeqency, int iTimeFrequency, ActionAutoRespond.EnumTimeUnitType enumTimeUnit)
        {
            lock (m_syncRoot)
            {
                CAutoresponderFrequencies frequencies = null;
                m_data.TryGetValue(strActionID, out frequencies);

                if (frequencies != null)
                {
                    return frequencies;
                }

                frequencies = new CAutoresponderFrequencies(iMaxFeqency, iTimeFrequency, enumTimeUnit);
                m_data.Add(strActionID, frequencies);
                return frequencies;
            }
        }

        public bool SwitchedOn
        {
            get { return m_bSwitchedOn; }
            set { m_bSwitchedOn = value; }
        }

        public void Create(IServicesContainer parentContainer)
        { }

        /// <summary>
        /// Drops every cached container, so the next request for any action ID builds a new one
        /// from the limits passed at that time.
        /// </summary>
        public void Reset()
        {
            lock (m_syncRoot)
            {
                m_data.Clear();
            }
        }


        public bool KillAfterSettingsChange { get { return true; } }
    }
}
