/*
 * Data contract reporting license state: demo status, remaining demo days, seat totals and the
 * seats in use.
 */
using System.Runtime.Serialization;
 
namespace ER.Engine.Common
{
	[DataContract (Namespace = "http://www.calnelia.com")]
	public class LicensingInfo
	{
		[DataMember]
		public bool DemoVersion {get; set;}

		[DataMember]
		public int DemoDaysLeft{get; set;}

		[DataMember]
		public bool DemoExpired{get; set;}

		[DataMember]
		public int TotalSeatsCount{get; set;}

		[DataMember]
		public int UsedSeatsCount{get; set;}

		[DataMember]
		public LicenseSeat[] LicensesInUse{get;set;}

		/// <summary>
		/// Unless set otherwise, it reports a demo with 30 days left, not expired and no seats.
		/// LicensesInUse stays null.
		/// </summary>
		public LicensingInfo()
		{      
			DemoVersion = true;
			DemoExpired = false;
			DemoDaysLeft = 30;
			TotalSeatsCount = 0;
			UsedSeatsCount = 0;      
		}
	 
	}
}
