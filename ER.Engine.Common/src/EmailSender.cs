/*
 * Data contract naming the sender of a generated message by display name and address. The
 * two-argument constructor takes the display name first.
 */
using System.Runtime.Serialization;
 
namespace ER.Engine.Common
{
 [DataContract (Namespace = "http://www.calnelia.com")]
	public class EmailSender
	{
		[DataMember]
		public string DisplayName { get; set; }

		[DataMember]
		public string Address { get; set; }

		public EmailSender()
		{ }

		public EmailSender(string strDisplayName, string strAddress)
		{
			DisplayName = strDisplayName;
			Address = strAddress;
		}
	}
}
