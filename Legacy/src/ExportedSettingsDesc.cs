/*
 * Root data contract, named ExportedSettings on the wire rather than by its class name, with
 * RulesSettings as its one member.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Legacy
{
	[DataContract(Namespace = "http://www.calnelia.com", Name = "ExportedSettings")]
	public class ExportedSettingsDesc
	{
		[DataMember]
		public Settings.RulesSettings RulesSettings { get; set; }
	}
}
