/*
 * Builds three notification senders that share one queue and one state object. Notifications
 * queued by any of them can then be read together through CollectedNotifs.
 */
using System.Collections.Generic;
using C2Common.Patterns;
using ER.Configuration;
using ER.Engine.Common;

namespace ER.Engine.Processor.Notifs
{
    internal class CServiceNotifSendersContainer
    {
        CNotifSenderLicensesOverflow m_senderLicensesOverflow;
        CNotifSenderLicensesOverflowWarning m_senderLicensesOverflowWarning;
        CNotifSenderDemoReminder m_senderDemoReminder;

        /// <summary>
        /// Passed to every sender; CollectedNotifs reads from this same instance.
        /// </summary>
        CNotifsQueue m_queue = new CNotifsQueue();
        /// <summary>
        /// One state object handed to all three senders, so each of them works against the same
        /// state.
        /// </summary>
        CNotifSendersState m_state = new CNotifSendersState();

        public CServiceNotifSendersContainer()
        {
            m_senderLicensesOverflow = new CNotifSenderLicensesOverflow(m_queue, m_state);
            m_senderLicensesOverflowWarning = new CNotifSenderLicensesOverflowWarning(m_queue, m_state);
            m_senderDemoReminder = new CNotifSenderDemoReminder(m_queue, m_state);
        }


        internal CNotifSenderLicensesOverflow SenderLicensesOverflow { get { return m_senderLicensesOverflow; } }
        internal CNotifSenderLicensesOverflowWarning SenderLicensesOverflowWarning { get { return m_senderLicensesOverflowWarning; } }
        internal CNotifSenderDemoReminder SenderDemoReminder { get { return m_senderDemoReminder; } }

        internal IEnumerable<ER.Engine.Common.IMailAction> CollectedNotifs
        {
            // Reads the shared queue that the senders were constructed with.
            get { return m_queue.GetAllItems(); }
        }

    }
}
