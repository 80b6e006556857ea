/*
 * Caches per-item address data keyed by item ID under one lock, so repeated updates of the same
 * Sent Items message reuse the data instead of fetching it again. Adding an entry stamps it with
 * the current time. Each read first runs an expiry sweep, at most once per TimeStayItem seconds,
 * and then looks up the key. The sweep drops entries whose address list is empty or whose age has
 * reached TimeStayItem.
 */
using System;
using System.Collections.Generic;
using C2EWS;
using SentItemsUpdater.Service;


namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Class for cache CAddressesData
    /// </summary>
    public class CAddressesDataCache
    {
        Dictionary<string, CAddressesData> m_addressesData;
        object m_syncRoot = new object();
        DateTime m_lastDeleteTime = new DateTime();

        public CAddressesDataCache()
        {
            m_addressesData = new Dictionary<string, CAddressesData>();
        }
        /// <summary>
        /// Returns false and keeps the existing entry when the ID is already cached; the new object
        /// is then neither stamped nor stored.
        /// </summary>
        public bool AddAddressData(CAddressesData addresses, string strItemId)
        {
            lock (m_syncRoot)
            {
                if (m_addressesData.ContainsKey(strItemId))
                    return false;
                addresses.CreateDateTime = DateTime.Now;
                m_addressesData.Add(strItemId, addresses);
                return true;
            }
        }
        public CAddressesData GetAddressData(string strItemId)
        {
            lock (m_syncRoot)
            {
                RemoveAddressesDataIfDue();

                if (!m_addressesData.ContainsKey(strItemId))
                    return null;
                return m_addressesData[strItemId];
            }
        }

        private void RemoveAddressesData()
        {
            // Keys are copied first because removing from the dictionary while enumerating its
            // Keys would throw.
            string[] itemIds = new string[m_addressesData.Count];
            m_addressesData.Keys.CopyTo(itemIds, 0);
            foreach (string strItemId in itemIds)
            {
                CAddressesData tmp = m_addressesData[strItemId];
                if (tmp.AddressesList.Count == 0)
                {
                    m_addressesData.Remove(strItemId);
                    continue;
                }

                TimeSpan addressDataLifeTime = DateTime.Now - tmp.CreateDateTime;
                if (addressDataLifeTime >= TimeSpan.FromSeconds(CDefs.TimeStayItem))
                    m_addressesData.Remove(strItemId);
            }
        }
        private void RemoveAddressesDataIfDue()
        {
            // m_lastDeleteTime starts at DateTime's minimum, so the first read sweeps; with
            // TimeStayItem 60, a read 70 s after the last sweep runs another.
            if ((DateTime.Now - m_lastDeleteTime).TotalSeconds < CDefs.TimeStayItem)
                return;
            RemoveAddressesData();
            m_lastDeleteTime = DateTime.Now;
        }
    }
}
