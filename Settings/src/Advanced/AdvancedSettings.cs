using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Advanced
{
    /// <summary>
    /// The engine's advanced settings (AdvancedSettings.xml): tenants, the directory schema
    /// extension, who gets notifications and from what address, log rotation, message splitting
    /// and the secure-message envelope.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class AdvancedSettings
    {
        private int m_iMaxLogsCount = 20;

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public TenantsCollection Tenants { get; set; } = new TenantsCollection();

        [DataMember]
        public SchemaExtension SchemaExtension { get; set; } = new SchemaExtension();

        [DataMember]
        public NotifRecipientsCollection NotificationsRecipients { get; set; } = new NotifRecipientsCollection();

        [DataMember]
        public string NotificationSenderAddress { get; set; }

        /// <summary>
        /// At least one log file is kept; a smaller value reads as the default of 20.
        /// </summary>
        [DataMember]
        public int MaxLogsCount
        {
            get { return m_iMaxLogsCount < 1 ? 20 : m_iMaxLogsCount; }
            set { m_iMaxLogsCount = value; }
        }

        [DataMember]
        public bool SplitMessages { get; set; }

        [DataMember]
        public SecureMessageSettings SecureMessageSettings { get; set; } = new SecureMessageSettings();
    }

    /// <summary>
    /// A recipient of the engine's notifications (licence and demo reminders).
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class NotifRecipient
    {
        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public EnumNotifRecipType Type { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class NotifRecipientsCollection : List<NotifRecipient>
    {
    }
}
