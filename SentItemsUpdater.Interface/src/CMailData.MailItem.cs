using System;
using System.IO;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Microsoft.Exchange.Data.Transport;
namespace SentItemsUpdater.Interface
{
    /// <summary>
    /// The half of CMailData that reads an Exchange transport MailItem.
    /// </summary>
    public partial class CMailData
    {
        public CMailData(MailItem mailItemEnvelope, bool isResent)
        {
            // MimeData is null if writing the MIME document throws, so consumers must handle a
            // message without content.
            MimeData = GetMimeData(mailItemEnvelope);
            // Null when there is no TNEF part or it carries no search key; otherwise the key's
            // bytes as Base64.
            SearchKey = GetSearchKey(mailItemEnvelope);
            CharsetName = mailItemEnvelope.Message.Body.CharsetName;
            EmailFrom = mailItemEnvelope.Message.From.SmtpAddress;
            // Local time of capture, not the time the message was sent.
            DateTimeAdd = DateTime.Now;
            Subject = mailItemEnvelope.Message.Subject;
            IsResend = isResent;
        }
        
        private byte[] GetMimeData(MailItem mailItemEnvelope)
        {
            byte[] mimeData = null;

            try
            {
                using (var mimeStream = new MemoryStream())
                {
                    // Writing first and then rewinding is required; without resetting Position the
                    // read would start at the end and copy nothing.
                    mailItemEnvelope.Message.MimeDocument.WriteTo(mimeStream);

                    mimeData = new byte[mimeStream.Length];
                    mimeStream.Position = 0;
                    mimeStream.Read(mimeData, 0, mimeData.Length);
                    mimeStream.Flush();
                }

                return mimeData;
            }
            catch { }

            return null;
        }

        private string GetSearchKey(MailItem mailItemEnvelope)
        {
            // The null checks below return before any TNEF parsing when the message has no TNEF
            // part or content.
            if (mailItemEnvelope.Message.TnefPart == null)
            {
                return null;
            }

            using (Stream stream = mailItemEnvelope.Message.TnefPart.GetContentReadStream())
            {
                if (stream == null)
                {
                    return null;
                }

                using (TnefReader tnefReader = new TnefReader(stream, 0, TnefComplianceMode.Strict))
                {
                    // Returns at the first search-key property found, ignoring any later ones.
                    while (tnefReader.ReadNextAttribute())
                    {
                        TnefPropertyReader tnefPropertyReader = tnefReader.PropertyReader;

                        while (tnefPropertyReader.ReadNextProperty())
                        {
                            if (tnefPropertyReader.PropertyTag.Id == TnefPropertyId.SearchKey)
                            {
                                byte[] searchKeyData = tnefPropertyReader.ReadValueAsBytes();
                                if (searchKeyData == null) return null;

                                return Convert.ToBase64String(searchKeyData);
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
