using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common;

namespace ER.Engine.Common
{
	/// <summary>
	/// Represents class holding information about message's from, to and cc message fields
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EmailAdressFields : IMessageAddressFields
	{
		/// <summary>
		/// list of addresses in message "cc" field
		/// </summary>
		[DataMember]
		public string Cc { get; set; }

		/// <summary>
		/// address of the sender from the message "from" field
		/// </summary>
		[DataMember]
		public string From { get; set; }

		/// <summary>
		/// list of addresses from the "to" email field
		/// </summary>
		[DataMember]
		public string To { get; set; }

		/// <summary>
		/// The only constructor; there is no parameterless one.
		/// </summary>
		public EmailAdressFields(string from, string to, string cc)
		{
			this.From = from;
			this.To = to;
			this.Cc = cc;
		}
	}
}
