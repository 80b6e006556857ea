/*
 * Keeps running mail-processing statistics, loaded from Stats.xml at construction, updated under
 * one lock per reported message and saved back only when a report comes more than 15 seconds after
 * the last save.
 */
using System;
using ER.Engine.Settings;
using ER.Engine.Common;
using C2Common;

namespace ER.Engine
{
	class CStatsCalculator
	{
		private object m_syncRoot = new object();
		private MailProcessingStats m_stats = new MailProcessingStats();
		DateTime m_timeLastSave = DateTime.Now;
		public CStatsCalculator()
		{
			CSettingsLoaderT<MailProcessingStats> loader = new CSettingsLoaderT<MailProcessingStats>("Stats.xml");
			m_stats = loader.Load();
		}

		public void ReportMessage(double dProcessingTime)
		{
			lock(m_syncRoot)
			{
				// Running mean: an average of 2.0 over 3 mails plus a 6.0 time gives (2.0*3+6.0)/4
				// = 3.0, so the count must be raised only after this line.
				m_stats.AverageProcessingTime = (m_stats.AverageProcessingTime * m_stats.NumOfProcessedMails + dProcessingTime) / (m_stats.NumOfProcessedMails + 1);
				
				++m_stats.NumOfProcessedMails;
				m_stats.LastProcessingTime = dProcessingTime;

				DateTime timeNow = DateTime.Now;
				if((timeNow - m_timeLastSave).TotalSeconds > 15)
				{
					CSettingsLoaderT<MailProcessingStats> loader = new CSettingsLoaderT<MailProcessingStats>("Stats.xml");
					loader.Store(m_stats);
					m_timeLastSave = timeNow;
				}
			}
		}

		public MailProcessingStats CurrentStats
		{
			get
			{
				MailProcessingStats stats;
				lock(m_syncRoot)
				{
					stats = CObjectCloner<MailProcessingStats>.ProceedWcf(m_stats);
				}

				return stats;
			}
		}
	}
}
