/*
 * Presents a CMessage with a different body through IMessageProperties. Body returns the supplied
 * replacement, and every other property reads the wrapped message again on each access. Any later
 * change visible through the original therefore shows here too.
 */
using System;
using System.Collections.Generic;
using ER.Engine.MessageModel;
using ER.Engine.Processor;
using Common;

namespace ER.Engine
{
	/// <summary>
	/// Represents IMessageProperties interface based on copy of CMessage class, with replaced body.
	/// </summary>
	internal class CMessageReplacedBody : IMessageProperties
	{
		private CMessage m_originalMessage;
		private IMessageBody m_newBody;

		public CMessageReplacedBody( CMessage originalMessage, IMessageBody newBody )
		{
			m_originalMessage = originalMessage;
			m_newBody = newBody;
		}

		/// <summary>
		/// The only member that is not forwarded; it returns newBody exactly as the constructor
		/// received it, including null.
		/// </summary>
		public IMessageBody Body
		{
			get
			{
				return m_newBody;
			}
		}

		public IMessageAddressFields AddressFields
		{
			get
			{
				return m_originalMessage.AddressFields;
			}
		}

		public string MessageID
		{
			get
			{
				return m_originalMessage.MessageID;
			}
		}

		public DateTime MessageTime
		{
			get
			{
				return m_originalMessage.MessageTime;
			}
		}

		public EnumMessageType MessageType
		{
			get
			{
				return m_originalMessage.MessageType;
			}
		}

		public IProcessedAttachmentsCollection ProcessedAttachments
		{
			get
			{
				return m_originalMessage.ProcessedAttachments;
			}
		}

		public IRecipientsCollection Recipients
		{
			get
			{
				return m_originalMessage.Recipients;
			}
		}

		public IEmailPerson Sender
		{
			get
			{
				return m_originalMessage.Sender;
			}
		}
		
		public string Subject
		{
			get
			{
				return m_originalMessage.Subject;
			}
		}

        public IEnumerable<string> RecipientGroupAddresses
        {
            get
            {
                return m_originalMessage.RecipientGroupAddresses;
            }
        }
    }
}
