/*
 * Holds the network-level settings: a stand-alone flag, three service GUIDs and an organization
 * id, in a data contract with an explicit namespace.
 */
using System;
using System.Runtime.Serialization;

namespace ER.Configuration
{
	[DataContract(Namespace="http://www.calnelia.com")]
	public class NetworkConfig
	{
        [DataMember]
        public bool StandAloneMode { get; set; }
        [DataMember]
        public Guid ServiceGuidAttendant { get; set; }
        [DataMember]
        public Guid ServiceGuidSentItemsUpdate { get; set; }
        [DataMember]
        public Guid ServiceGuidEngine { get; set; }
        [DataMember]
        public string OrganizationGuid { get; set; }
		

		/// <summary>
		/// DataContractSerializer skips this constructor; a missing element still yields false.
		/// </summary>
		public NetworkConfig()
		{
			StandAloneMode = false;	
		}
	}

}
