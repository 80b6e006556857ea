/*
 * Queues an administrator warning email while the number of licenses in use is at or below the
 * licensed maximum. Callers pass both counts to Proceed, and the shared CNotifSendersState limits
 * how often this sender type may mail. Recipients and the sender address come from
 * AdvancedSettings.xml. The resource template has its placeholders replaced with the machine name,
 * both counts, help links and the product name, and the finished mail is added to CNotifsQueue.
 */
using System;
using System.Linq;
using C2Common.Patterns;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Properties;
using Settings.Advanced;
using System.Text;

namespace ER.Engine.Processor.Notifs
{
    internal class CNotifSenderLicensesOverflowWarning
	{
		private CNotifsQueue m_queue;
		private CNotifSendersState m_stateReminders;

		public CNotifSenderLicensesOverflowWarning( CNotifsQueue queue, CNotifSendersState stateReminders )
		{
			m_queue = queue;
			m_stateReminders = stateReminders;
		}

		public void Proceed( int iCurrentLicensesCount, int iMaxLicensesCount )
		{
			// Continues only when current <= max. At equality, such as 50 of 50, both this sender
			// and the overflow sender pass their count guards.
			if( iCurrentLicensesCount > iMaxLicensesCount )
			{
				return;
			}

			if( m_queue == null )
			{
				throw new ArgumentException( "Notifications queue is null." );
			}

			if( m_stateReminders == null )
			{
				throw new ArgumentException( "Reminders state not is null." );
			}

			// The time is stamped before settings are read, so a missing recipient list still uses
			// up this span.
			if( !m_stateReminders.CanProceed( GetType(), Properties.Settings.Default.NotifSenderSpanLicenseOverflowWarning ) )
			{
				return;
			}

			// Check items

			var sSettingsLoader = new Settings.CSettingsLoaderT<AdvancedSettings>( "AdvancedSettings.xml" );
			var settingsAdvanced = sSettingsLoader.Load();
			// With no recipients configured, no mail is built.
			if( settingsAdvanced.NotificationsRecipients == null || settingsAdvanced.NotificationsRecipients.Count <= 0 )
			{
				return;
			}

			HelpConfig helpConfig = CHelpConfigLoader.Load();

			var mail = new MailActionSendNotif
			{
				Recipients = settingsAdvanced.NotificationsRecipients.Select( x => x.EmailAddress ).ToArray(),
                SenderAddress = settingsAdvanced.NotificationSenderAddress
			};

			string strBody = Resource.AdminNotif_LicensesOverflowWarning;
			mail.Subject = Resource.IDS_LICENSE_OVERFLOW_WARNING;

			var strBodyText = new StringBuilder( strBody );
			strBodyText.Replace( "{SERVER_NAME}", Environment.MachineName );
			strBodyText.Replace( "{CURRENT_LIC_COUNT}", iCurrentLicensesCount.ToString() );
			strBodyText.Replace( "{MAX_LIC_COUNT}", iMaxLicensesCount.ToString() );
			strBodyText.Replace( "{URL_ORDER_THE_PROGRAM}", helpConfig.NotificationOrderProgram );
			strBodyText.Replace( "{URL_CONTACT_SUPPORT}", helpConfig.NotificationContactSupport );
			strBodyText.Replace( "{URL_PROGRAM_WEBSITE}", helpConfig.NotificationProgramWebsite );
			strBodyText.Replace( "{PRODUCT_NAME}", CProductConfig.ProductName );

			strBody = strBodyText.ToString();
			mail.Body = new EmailBody( strBody, global::Common.EnumMailFormat.HighlyFormatted, System.Text.Encoding.UTF8 );

			m_queue.AddNotif( mail );
		}
	}
}
