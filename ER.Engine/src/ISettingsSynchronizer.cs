/*
 * Declares the WCF contract that servers use to exchange settings with each other. Each Download
 * operation sends the caller's local timestamp. In SettingsSynchronizer it returns null unless the
 * served copy is strictly newer. The Notify operations are one-way, so the caller gets no reply
 * and no fault back.
 */
using System;
using System.ServiceModel;


namespace ER.Engine
{
	[ServiceContract]
	public interface ISettingsSynchronizer
	{
		/// <summary>
		/// Rules and security are requested per tenant name; advanced, phrases and transport agent
		/// settings take only a timestamp.
		/// </summary>
		[OperationContract]
		global::Settings.RulesSettings DownloadRules(string strTenantName, DateTime timeStamp);

		[OperationContract]
		global::Settings.Advanced.AdvancedSettings DownloadAdvancedSettings(DateTime timeStamp);

		[OperationContract]
		global::Settings.Security.SecuritySettings DownloadSecuritySettings(string strTenantName, DateTime timeStamp);


		[OperationContract]
		global::Settings.Phrases.PhrasesSettings DownloadPhrases(DateTime timeStamp);

		[OperationContract]
		global::Settings.Agent.TransportAgentSettings DownloadTransportAgentSettings(DateTime timeStamp);

		/// <summary>
		/// One-way: the call returns once the message is sent, without waiting for the receiver to
		/// act on the change.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void NotifySettingsChangedRules(string strTenantName, string strSourceServerUrl);

		[OperationContract(IsOneWay = true)]
		void NotifySettingsChangedAdvanced(string strSourceServerUrl);

		[OperationContract(IsOneWay = true)]
		void NotifySettingsChangedRulesSecurity(string strTenantName, string strSourceServerUrl);

		[OperationContract(IsOneWay = true)]
		void NotifySettingsChangedPhrases(string strSourceServerUrl);

		[OperationContract(IsOneWay = true)]
		void NotifySettingsChangedTransportAgent(string strSourceServerUrl);
	}
}
