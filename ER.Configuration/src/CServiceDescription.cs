/*
 * Pairs a service common name with the GUID that identifies its connection points, and prefers a
 * GUID from the network configuration over the default one.
 */
namespace ER.Configuration
{
	using System;

	public class CServiceDescription
	{
		public String ServiceCommonName { get; private set; }

		public Guid ServiceGuid { get; private set; }

		public CServiceDescription(String strServiceCommonName, Guid serviceGuid, Guid serviceGuidFromNetworkConfig)
		{
			ServiceCommonName = strServiceCommonName;

			// A non-empty network-config GUID wins. Guid.Empty means none was set, so the default
			// passed in is used.
			if (serviceGuidFromNetworkConfig.CompareTo(Guid.Empty) != 0)
			{
				ServiceGuid = serviceGuidFromNetworkConfig;
			}
			else
			{
				ServiceGuid = serviceGuid;
			}
		}

		/// <summary>
		/// Each access builds a new instance, which calls CNetworkConfigLoader.Load again.
		/// </summary>
		public static CServiceDescription DescriptionAttendat
		{
			get { return new CServiceDescriptionAttendant(); }
		}

		public static CServiceDescription DescriptionEngine
		{
			get { return new CServiceDescriptionEngine(); }
		}

		public static CServiceDescription DescriptionSentItemsUpdate
		{
			get { return new CServiceDescriptionSentItemsUpdate(); }
		}
	}

	internal class CServiceDescriptionAttendant : CServiceDescription
	{
		public CServiceDescriptionAttendant()
			: base("Exchange Rules Attendant", CConfiguration.Instance.ServiceGuidAttendant, CNetworkConfigLoader.Load().ServiceGuidAttendant)
		{
		}
	}

	internal class CServiceDescriptionSentItemsUpdate : CServiceDescription
	{
		public CServiceDescriptionSentItemsUpdate()
			: base("Exchange Rules Sent Items Update", CConfiguration.Instance.ServiceGuidSentItemsUpdate, CNetworkConfigLoader.Load().ServiceGuidSentItemsUpdate)
		{
		}
	}
}
