/*
 * Thread-safe buffer of outgoing notification mails that producers append to and a consumer drains
 * in one step.
 */
using System.Collections.Generic;
using ER.Engine.Common;

namespace ER.Engine.Processor.Notifs
{
	internal class CNotifsQueue
	{
		protected object m_syncRoot = new object();

		private List<MailActionSendNotif> m_data = new List<MailActionSendNotif>();

		public CNotifsQueue()
		{	
		}

		public void AddNotif( MailActionSendNotif notif )
		{
			lock ( m_syncRoot )
			{
                m_data.Add(notif);
			}
		}
		
		public MailActionSendNotif[] GetAllItems()
		{
			MailActionSendNotif[] items;
			lock ( m_syncRoot )
			{
				// Copying and clearing under one lock means no item is lost or returned twice; an
				// empty queue yields an empty array.
				items = m_data.ToArray();
				m_data.Clear();
			}

			return items;
		}
	}
}
