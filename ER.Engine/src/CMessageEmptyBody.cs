/*
 * Wraps a message so that every property except Body forwards to the original, while Body returns
 * a replacement built once in the constructor. For MDN messages the replacement is the HTML
 * resource text, encoded as UTF-16 and marked HighlyFormatted. For other messages, an HTML body
 * gets the same resource text and any other format gets empty text. Both of those keep the
 * original body's encoding and format.
 */
using System;
using System.IO;
using System.Text;
using Common;
using Common.AD;
//
using ER.Engine.Common;
using ER.Engine.MessageModel;

namespace ER.Engine
{
    internal class CMessageEmptyBody : IMessageProperties
    {
        public CMessageEmptyBody(IMessageProperties message)
        {
            m_originalMessage = message;
            string strMessageText = string.Empty;

            // The MDN branch reads nothing from message.Body and returns early, so its encoding
            // and format are fixed rather than copied from the original.
            if (message.MessageType == EnumMessageType.MDN)
            {
                strMessageText = Properties.Resource.Autorespond_EmptyBody_Html_Message;
                m_emptyBody = new CBody(new MemoryStream(Encoding.Unicode.GetBytes(strMessageText)), Encoding.Unicode, EnumMailFormat.HighlyFormatted);
                return;
            }

            EnumMailFormat bodyContentType = message.Body.Format;
            if (EnumMailFormat.HighlyFormatted == bodyContentType)
            {
                strMessageText = Properties.Resource.Autorespond_EmptyBody_Html_Message;
            }
            else
            {
                // Non-HTML formats get an empty string, so the replacement stream holds zero
                // bytes.
                strMessageText = string.Empty;
            }

            m_emptyBody = new CBody(new MemoryStream(m_originalMessage.Body.EncodingFormat.GetBytes(strMessageText)), m_originalMessage.Body.EncodingFormat, m_originalMessage.Body.Format);
        }

        /// <summary>
        /// This is the source for every forwarded property; the wrapper keeps a reference to it
        /// rather than copying its values.
        /// </summary>
        private IMessageProperties m_originalMessage;
        private CBody m_emptyBody;

        #region IMessageProperties Members

        public IMessageAddressFields AddressFields
        {
            get { return m_originalMessage.AddressFields; }
        }

        public IMessageBody Body
        {
            get { return m_emptyBody; }
        }

        public string MessageID
        {
            get { return m_originalMessage.MessageID; }
        }

        public DateTime MessageTime
        {
            get { return m_originalMessage.MessageTime; }
        }

        public EnumMessageType MessageType
        {
            get { return m_originalMessage.MessageType; }
        }

        public IProcessedAttachmentsCollection ProcessedAttachments
        {
            get { return m_originalMessage.ProcessedAttachments; }
        }

        public IRecipientsCollection Recipients
        {
            get { return m_originalMessage.Recipients; }
        }

        public IEmailPerson Sender
        {
            get { return m_originalMessage.Sender; }
        }

        public string Subject
        {
            get { return m_originalMessage.Subject; }
        }

        #endregion


        #region IMessageProperties Members


        /// <summary>
        /// The group addresses are forwarded unchanged, like the other address data.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> RecipientGroupAddresses
        {
            get
            {
                return m_originalMessage.RecipientGroupAddresses;
            }
        }

        #endregion
    }

}
