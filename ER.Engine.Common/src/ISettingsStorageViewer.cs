using System.ServiceModel;

namespace ER.Engine.Common
{
	/// <summary>
	/// the piece of functionality which most people who aren't administrators will be exposed to
	/// </summary>
	[ServiceContract]
#pragma warning disable CC0038
	public interface ISettingsStorageViewer
	{
		[OperationContract]
		string Echo(string strData);

		/// <summary>
		/// Echo here is the same as in ISettingsStorage, so a viewer client can check its
		/// connection.
		/// </summary>
		[OperationContract]
		string[] GetTenantNames();

		[OperationContract]
		LicensingInfo GetLicensingInfo();
	}
}
