// Stand-in for the maker's EWS proxy (C2EWS.C2EWSProxy): a mailbox store on disk instead of Exchange Web Services.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using ER.Configuration;
using MimeKit;

namespace C2EWS
{
    /// <summary>
    /// Proxy to the mailbox it impersonates, over a store on disk: under the mailboxes folder
    /// (appSettings "C2EWSMailboxesFolder", relative to the settings root; "Mailboxes" if unset), a
    /// folder per mailbox named by its SMTP address, in it a folder per well-known folder, in that
    /// one MIME file per item ("itemid.eml"). The item's Bcc is the file's Bcc header; its search
    /// key, change key and extended properties are its X-C2EWS-* headers.
    /// </summary>
    public class C2EWSProxy
    {
        private const string SearchKeyHeader = "X-C2EWS-SearchKey";
        private const string ChangeKeyHeader = "X-C2EWS-ChangeKey";
        private const string PropertyHeader = "X-C2EWS-Property";

        private readonly ExchangeVersion m_version;
        private readonly IEWSProxyLogFile m_log;
        private readonly object m_syncRoot = new object();

        public C2EWSProxy(ExchangeVersion version, IEWSProxyLogFile log)
        {
            m_version = version;
            m_log = log;
        }

        public string ImpersonateAs { get; set; }

        /// <summary>
        /// Stands in for autodiscover: fails when the store holds no mailbox for the address.
        /// </summary>
        public void Initialize(string strSmtpAddress)
        {
            if (!Directory.Exists(Path.Combine(MailboxesFolder, strSmtpAddress)))
                throw new InvalidOperationException(string.Format("Autodiscover found no mailbox for '{0}' in '{1}'.", strSmtpAddress, MailboxesFolder));
            m_log.LogInfo(string.Format("EWS {0} connected to mailbox '{1}'.", m_version, strSmtpAddress));
        }

        public List<CMessage> GetItemsBySearchKey(WellKnownFolders folder, string strSearchKey, List<CExtendedProperty> properties)
        {
            lock (m_syncRoot)
            {
                var messages = new List<CMessage>();
                string strFolder = Path.Combine(MailboxesFolder, ImpersonateAs, folder.ToString());
                foreach (string strPath in Directory.GetFiles(strFolder, "*.eml").OrderBy(x => x, StringComparer.Ordinal))
                {
                    MimeMessage message = MimeMessage.Load(strPath);
                    if (message.Headers[SearchKeyHeader] == strSearchKey)
                    {
                        List<CExtendedProperty> found = ReadProperties(message).Where(x => properties.Exists(p => Same(p, x))).ToList();
                        messages.Add(new CMessage(new CItem(Path.GetFileNameWithoutExtension(strPath), ChangeKey(message)), found));
                    }
                }
                return messages;
            }
        }

        public CAddressesData GetItemData(CItem item)
        {
            lock (m_syncRoot)
            {
                var data = new CAddressesData();
                data.AddressesList.AddRange(MimeMessage.Load(ItemPath(item.ItemId)).Bcc.Mailboxes.Select(x => x.Address));
                return data;
            }
        }

        /// <summary>
        /// Replaces the item's content by the MIME and sets the properties; it keeps its search key
        /// and other properties. Bcc is what the new MIME holds.
        /// </summary>
        public CMessage UpdateItem(CItem item, string strBase64Mime, List<CExtendedProperty> properties)
        {
            lock (m_syncRoot)
            {
                MimeMessage old = Load(item);
                List<CExtendedProperty> kept = ReadProperties(old).Where(x => !properties.Exists(p => Same(p, x))).ToList();
                MimeMessage message = MimeMessage.Load(new MemoryStream(Convert.FromBase64String(strBase64Mime)));
                CItem updated = Save(ItemPath(item.ItemId), message, old.Headers[SearchKeyHeader], int.Parse(item.ChangeKey) + 1, kept.Concat(properties));
                m_log.LogInfo(string.Format("EWS replaced the content of item '{0}' of '{1}'.", item.ItemId, ImpersonateAs));
                return new CMessage(updated, properties);
            }
        }

        public void UpdateBccField(CItem item, CAddressesData data)
        {
            lock (m_syncRoot)
            {
                MimeMessage message = Load(item);
                message.Bcc.Clear();
                message.Bcc.AddRange(data.AddressesList.Select(MailboxAddress.Parse));
                Save(ItemPath(item.ItemId), message, message.Headers[SearchKeyHeader], int.Parse(item.ChangeKey) + 1, ReadProperties(message));
                m_log.LogInfo(string.Format("EWS set {0} Bcc address(es) on item '{1}' of '{2}'.", data.AddressesList.Count, item.ItemId, ImpersonateAs));
            }
        }

        /// <summary>
        /// Adds an item made from the MIME to the folder; like a new store item it gets a search key of
        /// its own.
        /// </summary>
        public CItem CreateItem(WellKnownFolders folder, string strBase64Mime, List<CExtendedProperty> properties)
        {
            lock (m_syncRoot)
            {
                string strPath = Path.Combine(MailboxesFolder, ImpersonateAs, folder.ToString(), Guid.NewGuid().ToString("N") + ".eml");
                MimeMessage message = MimeMessage.Load(new MemoryStream(Convert.FromBase64String(strBase64Mime)));
                CItem item = Save(strPath, message, Convert.ToBase64String(Guid.NewGuid().ToByteArray()), 1, properties);
                m_log.LogInfo(string.Format("EWS created item '{0}' in {1} of '{2}'.", item.ItemId, folder, ImpersonateAs));
                return item;
            }
        }

        private static string MailboxesFolder
        {
            get
            {
                string strSettingsRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CProductConfig.ProductDirectoryName);
                return Path.Combine(strSettingsRoot, ConfigurationManager.AppSettings["C2EWSMailboxesFolder"] ?? "Mailboxes");
            }
        }

        /// <summary>
        /// An item's id is its file's name, in whichever folder of the mailbox it is.
        /// </summary>
        private string ItemPath(string strItemId)
        {
            string strPath = Directory.GetFiles(Path.Combine(MailboxesFolder, ImpersonateAs), strItemId + ".eml", SearchOption.AllDirectories).FirstOrDefault();
            if (strPath == null)
                throw new InvalidOperationException(string.Format("Item '{0}' not found in the mailbox of '{1}'.", strItemId, ImpersonateAs));
            return strPath;
        }

        private MimeMessage Load(CItem item)
        {
            MimeMessage message = MimeMessage.Load(ItemPath(item.ItemId));
            if (ChangeKey(message) != item.ChangeKey)
                throw new InvalidOperationException(string.Format("The change key of item '{0}' is out of date.", item.ItemId));
            return message;
        }

        private CItem Save(string strPath, MimeMessage message, string strSearchKey, int nChangeKey, IEnumerable<CExtendedProperty> properties)
        {
            List<CExtendedProperty> list = properties.ToList();
            message.Headers.RemoveAll(SearchKeyHeader);
            message.Headers.RemoveAll(ChangeKeyHeader);
            message.Headers.RemoveAll(PropertyHeader);
            message.Headers.Add(SearchKeyHeader, strSearchKey);
            message.Headers.Add(ChangeKeyHeader, nChangeKey.ToString());
            foreach (CExtendedProperty property in list)
                message.Headers.Add(PropertyHeader, string.Join(";", property.PropertySetId.ToString("B"), property.PropertyName, property.PropertyType, property.PropertyValue));
            message.WriteTo(strPath);
            return new CItem(Path.GetFileNameWithoutExtension(strPath), nChangeKey.ToString());
        }

        /// <summary>
        /// An item put in the store by hand, without the header, is at change key 0.
        /// </summary>
        private static string ChangeKey(MimeMessage message)
        {
            return message.Headers[ChangeKeyHeader] ?? "0";
        }

        private static IEnumerable<CExtendedProperty> ReadProperties(MimeMessage message)
        {
            return message.Headers.Where(x => x.Field == PropertyHeader)
                .Select(x => x.Value.Split(new[] { ';' }, 4))
                .Select(x => new CExtendedProperty(new Guid(x[0]), x[1], x[2], x[3]))
                .ToList();
        }

        private static bool Same(CExtendedProperty a, CExtendedProperty b)
        {
            return a.PropertySetId == b.PropertySetId && a.PropertyName == b.PropertyName;
        }
    }
}
