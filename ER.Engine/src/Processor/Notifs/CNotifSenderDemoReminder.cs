/*
 * Emails administrators about a demo license that is close to or past expiry, sending once per
 * reminder step. The shared CNotifSendersState first limits how often the check runs.
 * AdvancedSettings.xml must then list recipients, and the license must be a demo one. Reminder
 * flags kept in DemoReminder.xml are updated from the license's relative day count. A mail is
 * built and put on CNotifsQueue only when the flags or the last distance changed.
 */
using System;
using System.Linq;
using System.Text;
using C2Common;
using C2Common.Patterns;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Properties;
using Settings.Advanced;

namespace ER.Engine.Processor.Notifs
{
	internal class CNotifSenderDemoReminder
	{
		[System.Runtime.Serialization.DataContractAttribute( Namespace = global::Settings.CSettingsGeneral.strDataContractNamespace )]
		public class Reminder
		{
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool Set { get; set; }

			[System.Runtime.Serialization.DataMemberAttribute]
			public int Distance { get; set; }

			public Reminder()
			{
			}

			public Reminder( int iDistance )
			{
				Distance = iDistance;
			}
		}

		[System.Runtime.Serialization.DataContractAttribute( Namespace = global::Settings.CSettingsGeneral.strDataContractNamespace )]
		public class RemindersCollection
		{
			[System.Runtime.Serialization.DataMemberAttribute]
			public Reminder[] Reminders { get; set; }
			[System.Runtime.Serialization.DataMemberAttribute]
			public long LastReminderDistance { get; set; }

			public RemindersCollection()
			{
				// Default steps for a new collection; each fires once when the current day
				// distance reaches its value.
				Reminders = new[]
								{
									new Reminder(-7), 
									new Reminder(-3), 
									new Reminder(-1), 
									new Reminder(0), 
									new Reminder(3), 
									new Reminder(10), 
									new Reminder(17)
								};
			}
		}

		private CNotifsQueue m_queue;
		private CNotifSendersState m_stateReminders;

		public CNotifSenderDemoReminder( CNotifsQueue queue, CNotifSendersState stateReminders )
		{
			m_queue = queue;
			m_stateReminders = stateReminders;
		}

		public void Proceed()
		{
			if( m_queue == null )
			{
				throw new ArgumentException( "Notifications queue is null." );
			}

			if( m_stateReminders == null )
			{
				throw new ArgumentException( "Reminders state not is null." );
			}

			// The timestamp is recorded here, before the recipient and license checks, so an early
			// return below still waits out a full span.
			if( !m_stateReminders.CanProceed( GetType(), Properties.Settings.Default.NotifSenderSpanDemoExpiration ) )
			{
				return;
			}

			// Check items

			var sSettingsLoader = new Settings.CSettingsLoaderT<AdvancedSettings>( "AdvancedSettings.xml" );
			var settingsAdvanced = sSettingsLoader.Load();
            if( settingsAdvanced.NotificationsRecipients == null || settingsAdvanced.NotificationsRecipients.Count <= 0 )
			{
				return;
			}

			ER.Native.Lib.Interop.Licensing.LicenseInfo licenseInfo = CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo;
			if( licenseInfo.LicenseType != ER.Native.Lib.Interop.Licensing.LicenseType.LICENSE_TYPE_DEMO )
			{
				return;
			}

			var loaderNotifReminder = new Settings.CSettingsLoaderT<RemindersCollection>( "DemoReminder.xml" );
			var dataOld = loaderNotifReminder.Load();

			// Update data

			var dataNew = CObjectCloner<RemindersCollection>.ProceedWcf( dataOld );

			long iDaysDistance = licenseInfo.DemoRelativePeriod;

			if( licenseInfo.IsExpired() )
			{
				// After expiry with every step already set, a new mail is allowed every 30 days.
				// For example, with LastReminderDistance 17 and distance 47, 47 - 17 = 30, so the
				// field changes and the comparison below sees a difference.
				if( !dataNew.Reminders.Any( x => !x.Set ) )
				{
					long iAfterExpiredDays = iDaysDistance - dataNew.LastReminderDistance;
					if( iAfterExpiredDays >= 30 )
					{
						dataNew.LastReminderDistance = iDaysDistance;
					}
				}
			}

			// Marks each unset step whose Distance is at most the current distance. With distance
			// -3, steps -7 and -3 are marked, while -1 onward stay unset.
			foreach( Reminder rem in dataNew.Reminders.Where( x => !x.Set && !( iDaysDistance < x.Distance ) ) )
			{
				rem.Set = true;
			}

			// Save changes and compare new and old changes
			if( CDataContractObjectsComparator<RemindersCollection>.CompareObjects( dataOld, dataNew ) )
			{
				return;
			}

			// Reached only when the comparison found a change. Storing the current distance makes
			// the 30-day interval after expiry count from this mail.
			dataNew.LastReminderDistance = iDaysDistance;

			loaderNotifReminder.Store( dataNew );
			
			var mail = new MailActionSendNotif
			{
				Recipients = settingsAdvanced.NotificationsRecipients.Select( x => x.EmailAddress ).ToArray(),
                SenderAddress = settingsAdvanced.NotificationSenderAddress
			};

			var strBodyText = new StringBuilder();
			if( licenseInfo.IsExpired() )
			{
			    mail.Subject = Resource.IDS_LICENSE_NOTIFICATION_SUBJECT_EXPIRED;
				strBodyText.Append( Resource.AdminNotif_DemoExpired );
			}
			else
			{
                mail.Subject = Resource.IDS_LICENSE_NOTIFICATION_SUBJECT;
				strBodyText.Append( Resource.AdminNotif_DemoWillExpire );
			}

			HelpConfig helpConfig = CHelpConfigLoader.Load();

			// Math.Abs turns a negative distance such as -3 into 3 for the placeholder.
			strBodyText.Replace( "{EXPRIRE_DAYS}", Math.Abs( licenseInfo.DemoRelativePeriod ).ToString() );
			strBodyText.Replace( "{URL_ORDER_THE_PROGRAM}", helpConfig.NotificationOrderProgram );
			strBodyText.Replace( "{URL_CONTACT_SUPPORT}", helpConfig.NotificationContactSupport );
			strBodyText.Replace( "{URL_PROGRAM_WEBSITE}", helpConfig.NotificationProgramWebsite );
            strBodyText.Replace( "{URL_PROGRAM_ACTIVATION}", helpConfig.NotificationProgramActivation );
			strBodyText.Replace( "{PRODUCT_NAME}", CProductConfig.ProductName );

			string strBody = strBodyText.ToString();
			// The template is sent as HighlyFormatted UTF-8, so its placeholders must be replaced
			// before this point.
			mail.Body = new EmailBody( strBody, global::Common.EnumMailFormat.HighlyFormatted, System.Text.Encoding.UTF8 );
			m_queue.AddNotif( mail );
		}
	}
}
