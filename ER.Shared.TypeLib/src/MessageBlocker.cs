/*
 * Blocks a queued mail item by removing all of its recipients from the MailItem supplied at
 * construction.
 */
using Microsoft.Exchange.Data.Transport.Routing;
using ER.Shared.ExchangeServerProvider.Interfaces;
using Microsoft.Exchange.Data.Transport;

namespace ER.Shared.TypeLib
{
    public class MessageBlocker : IMessageBlocker
    {
        private QueuedMessageEventSource m_eventSource;
        private MailItem m_mailItem;

        public MessageBlocker(QueuedMessageEventSource eventSource, MailItem mailItem)
        {
            m_eventSource = eventSource;
            m_mailItem = mailItem;
        }

        public void Block()
        {
            // Walking from the last index down means a removal never shifts an entry not yet
            // visited; with three recipients it removes index 2, then 1, then 0.
            for (int i = m_mailItem.Recipients.Count - 1; i >= 0; i--)
            {
                m_mailItem.Recipients.Remove(m_mailItem.Recipients[i]);
            }
        }
    }
}
