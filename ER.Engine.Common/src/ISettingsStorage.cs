using System.Collections.Generic;
using System.ServiceModel;

namespace ER.Engine.Common
{
	using Settings;
	using Settings.Advanced;
	using Settings.Agent;
	using Settings.Phrases;
	using Settings.Security;

	/// <summary>
	/// exposes functionality for viewing and modifying the rules set stored in AD
	/// </summary>
	[ServiceContract]
#pragma warning disable CC0038
	public interface ISettingsStorage
	{
		/// <summary>
		/// Returns data so a client can confirm it can reach this contract.
		/// </summary>
		[OperationContract]
		string Echo(string strData);

		/// <summary>
		/// Downloads phrases list for the given tenant
		/// </summary>
		[OperationContract]
		PhrasesSettings DownloadPhrases(string strTenantName);

		/// <summary>
		/// Uploads phrases to the given tenant
		/// </summary>
		[OperationContract]
		void UploadPhrases(string strTenantName, PhrasesSettings phrases);

		[OperationContract]
		AdvancedSettings DownloadAdvancedSettings();

		[OperationContract]
		void UploadAdvancedSettings(AdvancedSettings settings);

		[OperationContract]
		SecuritySettingsEx DownloadRulesSecuritySettings(string strTenantName);

		/// <summary>
		/// The snapshot holds the full role list plus deleted, new and changed roles, and the
		/// security flag is sent together with it.
		/// </summary>
		[OperationContract]
		void UploadRulesSecuritySettings(string strTenantName, ItemsSnapshotT<SecurityRole> snapshot, bool bSecurityEnabled);

		/// <summary>
		/// Method which checks if any rules are available to the user. If the result is true,
		/// we should show server is unavailable. Even at the moment of obtaining this result, the user might not have
		/// security roles and might not have rules bu we will check this information later.
		/// </summary>
		[OperationContract]
		bool SecurityEnabled(string strTenantName);

		/// <summary>
		/// Security failures arrive as a SecurityFault carrying only the message text.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(SecurityFault))]
		SecurityRoleList DownloadUserSecuritySettings(string strTenantName);

		[OperationContract]
		[FaultContract(typeof(SecurityFault))]
		RuleDesc[] DownloadRules(string strTenantName);

		/// <summary>
		/// Downloads given rule
		/// </summary>
		[OperationContract]
		RuleDesc DownloadRule(string strTenantName, string strRuleID);

		/// <summary>
		/// Adds the given rule for the tenant
		/// </summary>
		[OperationContract]
		void AddRule(string strTenantName, RuleDesc rule);

		/// <summary>
		/// Modifies a rule
		/// </summary>
		[OperationContract]
		void EditRule(string strTenantName, RuleDesc rule);

		/// <summary>
		/// Removes a rule from AD object
		/// </summary>
		[OperationContract]
		void DeleteRule(string strTenantName, string strRuleID);

		/// <summary>
		/// Upload changes tp rules, checking whether rules were not edited
		/// </summary>
		/// <param name="rulesSnapshot">contains 3 sets of rules: added, edited and deleted</param>
		[OperationContract]
		SyncRulesResult UploadChanges(string strTenantName, ItemsSnapshotT<RuleDesc> rulesSnapshot);

		[OperationContract]
		TransportAgentSettings DownloadTransportAgentSettings();

		[OperationContract]
		void UploadTransportAgentSettings(TransportAgentSettings settings);


		[OperationContract]
		string GetOrganizationId();

		/// <summary>
		/// Test rules are held under strTestRulesId for ProcessTestItem until DeleteTestRules is
		/// called.
		/// </summary>
		[OperationContract]
		void UploadTestRules(RuleDesc[] rules, string strTestRulesId);

		[OperationContract]
		void DeleteTestRules(string strTestRulesId);

		/// <summary>
		/// Downloads categories list for the given tenant
		/// </summary>
		[OperationContract]
		CategoryList DownloadCategories(string strTenantName);

		/// <summary>
		/// Uploads categories to the given tenant
		/// </summary>
		[OperationContract]
		void UploadCategories(ItemsSnapshotT<Category> categories, string strTenantName);
	}
}
