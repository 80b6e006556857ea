/*
 * Two adapters expose a message EmailAddress through IEmailPerson. Each builds one UserAddress
 * from the SMTP address, type, distinguished name and original address. The location becomes
 * External whenever IsExternalEmailAddress is set, and otherwise uses the address's own Location.
 * OtherAddresses is always null, and only CEmailPerson overrides ToString, which returns the
 * UserAddress text.
 */
using ER.Engine.Common;
using Common.AD;

namespace ER.Engine.MessageModel
{
	internal class CEmailPerson : global::Common.IEmailPerson
	{
		private UserAddress m_address;

		public CEmailPerson(EmailAddress address)
		{
			m_address = new UserAddress(address.SmtpAddress, address.AddressType, address.IsExternalEmailAddress ? UserAddress.EnumUserLocation.External : address.Location, address.DistinguishedName, address.OrginalAddress);
		}

		public UserAddress Address
		{
			get
			{
				return m_address;
			}
		}

		public UserAddress[] OtherAddresses
		{
			get
			{
				return null;
			}
		}

		public override string ToString()
		{
			return m_address.ToString();
		}
	}

	internal class CEmailRecipient : global::Common.IEmailPerson
	{
		private UserAddress m_address;

		public CEmailRecipient(EmailAddress address)
		{
			m_address = new UserAddress(address.SmtpAddress, address.AddressType, address.IsExternalEmailAddress ? UserAddress.EnumUserLocation.External : address.Location, address.DistinguishedName, address.OrginalAddress);
		}

		public UserAddress Address
		{
			get
			{
				return m_address;
			}
		}

		public UserAddress[] OtherAddresses
		{
			get
			{
				return null;
			}
		}
	}
}
