/*
 * Describes a sender that stands for the original recipient. DisplayName and Address both return
 * the same fixed brace-wrapped text, and their setters discard any assigned value.
 */
namespace Settings.Actions
{
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using ER.Shared.Placeholders;
	using ER.Shared.Settings;
	using Common;

    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com") ]
	
	public class SenderDescOriginalRecipient : ISenderDesc
	{
		static private string STR_ORIGINAL_RECIPIENT = "{Original recipient}";
 
		#region ISenderDesc Members

		public string DisplayName
		{
			get { return STR_ORIGINAL_RECIPIENT; }
			set { }
		}

		public string Address
		{
			get { return STR_ORIGINAL_RECIPIENT; }
			set { }
		}

		#endregion		
	}
}
