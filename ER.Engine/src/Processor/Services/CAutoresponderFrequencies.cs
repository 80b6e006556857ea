/*
 * Limits how often auto-responses go to each recipient. Each normalized address gets its own time
 * log, created on first use with the limits passed to the constructor, and AddItem reports whether
 * one more response to that address is still within the allowed count. Logs are kept for the life
 * of this object.
 */
using System.Collections.Generic;
using Settings.Actions;

namespace ER.Engine.Processor.Services
{
    public class CAutoresponderFrequencies
    {
        private object m_syncRoot = new object();

        private Dictionary<string, CAutorespondersTimeLog> m_counters = new Dictionary<string, CAutorespondersTimeLog>();
        private int m_iMaxFrequency = 1;
        private int m_iTimeFrequency = 1;
        private ActionAutoRespond.EnumTimeUnitType m_enumTimeUnit = ActionAutoRespond.EnumTimeUnitType.Hour;

        public CAutoresponderFrequencies(int iMaxFrequency, int iTimeFrequecny, ActionAutoRespond.EnumTimeUnitType enumTimeUnit)
        {
            m_iMaxFrequency = iMaxFrequency;
            m_iTimeFrequency = iTimeFrequecny;
            m_enumTimeUnit = enumTimeUnit;
        }

        public bool AddItem(string strRecipientAddress)
        {
            lock (m_syncRoot)
            {
                strRecipientAddress = strRecipientAddress.ToLower().Trim();
                CAutorespondersTimeLog log = this.GetTimeLog(strRecipientAddress);
                return log.AddItem();
            }
        }

        private CAutorespondersTimeLog GetTimeLog(string strRecipientAddress)
        {
           
            // The lock is taken again when this is called from AddItem; Monitor locks are
            // reentrant for the thread that holds them, so this does not block.
            lock (m_syncRoot)
            {
                CAutorespondersTimeLog log = null;
                m_counters.TryGetValue(strRecipientAddress, out log);
                if (log != null)
                    return log;

                // Every new log gets the same limit, period and unit, all fixed in the
                // constructor.
                log = new CAutorespondersTimeLog(m_iMaxFrequency, m_iTimeFrequency, m_enumTimeUnit);
                m_counters.Add(strRecipientAddress, log);
                return log;
            }
        }
    }
}
