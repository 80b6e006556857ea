namespace ER.SDK
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using ER.Engine.Common;
    using Settings;
    using Settings.Advanced;
    using Settings.Agent;
    using Settings.Phrases;
    using Settings.Security;


    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class SettingsStorageClient : ClientBase<ISettingsStorage>, ISettingsStorage
    {
        public SettingsStorageClient() : base()
        {
        }

        public SettingsStorageClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public SettingsStorageClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public SettingsStorageClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public SettingsStorageClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public string Echo(string strData)
        {
            return this.Channel.Echo(strData);
        }

        public IAsyncResult BeginEcho(string strData, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginEcho(strData, callback, asyncState);
        }

        public string EndEcho(IAsyncResult result)
        {
            return this.Channel.EndEcho(result);
        }

        public PhrasesSettings DownloadPhrases(string strTenantName)
        {
            return this.Channel.DownloadPhrases(strTenantName);
        }

        public IAsyncResult BeginDownloadPhrases(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadPhrases(strTenantName, callback, asyncState);
        }

        public PhrasesSettings EndDownloadPhrases(IAsyncResult result)
        {
            return this.Channel.EndDownloadPhrases(result);
        }

        public void UploadPhrases(string strTenantName, PhrasesSettings phrases)
        {
            this.Channel.UploadPhrases(strTenantName, phrases);
        }

        public IAsyncResult BeginUploadPhrases(string strTenantName, PhrasesSettings phrases, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadPhrases(strTenantName, phrases, callback, asyncState);
        }

        public void EndUploadPhrases(IAsyncResult result)
        {
            this.Channel.EndUploadPhrases(result);
        }

        public AdvancedSettings DownloadAdvancedSettings()
        {
            return this.Channel.DownloadAdvancedSettings();
        }

        public IAsyncResult BeginDownloadAdvancedSettings(AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadAdvancedSettings(callback, asyncState);
        }

        public AdvancedSettings EndDownloadAdvancedSettings(IAsyncResult result)
        {
            return this.Channel.EndDownloadAdvancedSettings(result);
        }

        public void UploadAdvancedSettings(AdvancedSettings settings)
        {
            this.Channel.UploadAdvancedSettings(settings);
        }

        public IAsyncResult BeginUploadAdvancedSettings(AdvancedSettings settings, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadAdvancedSettings(settings, callback, asyncState);
        }

        public void EndUploadAdvancedSettings(IAsyncResult result)
        {
            this.Channel.EndUploadAdvancedSettings(result);
        }

        public SecuritySettingsEx DownloadRulesSecuritySettings(string strTenantName)
        {
            return this.Channel.DownloadRulesSecuritySettings(strTenantName);
        }

        public IAsyncResult BeginDownloadRulesSecuritySettings(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadRulesSecuritySettings(strTenantName, callback, asyncState);
        }

        public SecuritySettingsEx EndDownloadRulesSecuritySettings(IAsyncResult result)
        {
            return this.Channel.EndDownloadRulesSecuritySettings(result);
        }

        public void UploadRulesSecuritySettings(string strTenantName, ItemsSnapshotT<SecurityRole> snapshot, bool bSecurityEnabled)
        {
            this.Channel.UploadRulesSecuritySettings(strTenantName, snapshot, bSecurityEnabled);
        }

        public IAsyncResult BeginUploadRulesSecuritySettings(string strTenantName, ItemsSnapshotT<SecurityRole> snapshot, bool bSecurityEnabled, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadRulesSecuritySettings(strTenantName, snapshot, bSecurityEnabled, callback, asyncState);
        }

        public void EndUploadRulesSecuritySettings(IAsyncResult result)
        {
            this.Channel.EndUploadRulesSecuritySettings(result);
        }

        public bool SecurityEnabled(string strTenantName)
        {
            return this.Channel.SecurityEnabled(strTenantName);
        }

        public IAsyncResult BeginSecurityEnabled(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginSecurityEnabled(strTenantName, callback, asyncState);
        }

        public bool EndSecurityEnabled(IAsyncResult result)
        {
            return this.Channel.EndSecurityEnabled(result);
        }

        public SecurityRoleList DownloadUserSecuritySettings(string strTenantName)
        {
            return this.Channel.DownloadUserSecuritySettings(strTenantName);
        }

        public IAsyncResult BeginDownloadUserSecuritySettings(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadUserSecuritySettings(strTenantName, callback, asyncState);
        }

        public SecurityRoleList EndDownloadUserSecuritySettings(IAsyncResult result)
        {
            return this.Channel.EndDownloadUserSecuritySettings(result);
        }

        public RuleDesc[] DownloadRules(string strTenantName)
        {
            return this.Channel.DownloadRules(strTenantName);
        }

        public IAsyncResult BeginDownloadRules(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadRules(strTenantName, callback, asyncState);
        }

        public RuleDesc[] EndDownloadRules(IAsyncResult result)
        {
            return this.Channel.EndDownloadRules(result);
        }

        public RuleDesc DownloadRule(string strTenantName, string strRuleID)
        {
            return this.Channel.DownloadRule(strTenantName, strRuleID);
        }

        public IAsyncResult BeginDownloadRule(string strTenantName, string strRuleID, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadRule(strTenantName, strRuleID, callback, asyncState);
        }

        public RuleDesc EndDownloadRule(IAsyncResult result)
        {
            return this.Channel.EndDownloadRule(result);
        }

        public void AddRule(string strTenantName, RuleDesc rule)
        {
            this.Channel.AddRule(strTenantName, rule);
        }

        public IAsyncResult BeginAddRule(string strTenantName, RuleDesc rule, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginAddRule(strTenantName, rule, callback, asyncState);
        }

        public void EndAddRule(IAsyncResult result)
        {
            this.Channel.EndAddRule(result);
        }

        public void EditRule(string strTenantName, RuleDesc rule)
        {
            this.Channel.EditRule(strTenantName, rule);
        }

        public IAsyncResult BeginEditRule(string strTenantName, RuleDesc rule, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginEditRule(strTenantName, rule, callback, asyncState);
        }

        public void EndEditRule(IAsyncResult result)
        {
            this.Channel.EndEditRule(result);
        }

        public void DeleteRule(string strTenantName, string strRuleID)
        {
            this.Channel.DeleteRule(strTenantName, strRuleID);
        }

        public IAsyncResult BeginDeleteRule(string strTenantName, string strRuleID, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDeleteRule(strTenantName, strRuleID, callback, asyncState);
        }

        public void EndDeleteRule(IAsyncResult result)
        {
            this.Channel.EndDeleteRule(result);
        }

        public SyncRulesResult UploadChanges(string strTenantName, ItemsSnapshotT<RuleDesc> rulesSnapshot)
        {
            return this.Channel.UploadChanges(strTenantName, rulesSnapshot);
        }

        public IAsyncResult BeginUploadChanges(string strTenantName, ItemsSnapshotT<RuleDesc> rulesSnapshot, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadChanges(strTenantName, rulesSnapshot, callback, asyncState);
        }

        public SyncRulesResult EndUploadChanges(IAsyncResult result)
        {
            return this.Channel.EndUploadChanges(result);
        }

        public TransportAgentSettings DownloadTransportAgentSettings()
        {
            return this.Channel.DownloadTransportAgentSettings();
        }

        public IAsyncResult BeginDownloadTransportAgentSettings(AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadTransportAgentSettings(callback, asyncState);
        }

        public TransportAgentSettings EndDownloadTransportAgentSettings(IAsyncResult result)
        {
            return this.Channel.EndDownloadTransportAgentSettings(result);
        }

        public void UploadTransportAgentSettings(TransportAgentSettings settings)
        {
            this.Channel.UploadTransportAgentSettings(settings);
        }

        public IAsyncResult BeginUploadTransportAgentSettings(TransportAgentSettings settings, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadTransportAgentSettings(settings, callback, asyncState);
        }

        public void EndUploadTransportAgentSettings(IAsyncResult result)
        {
            this.Channel.EndUploadTransportAgentSettings(result);
        }

        public string GetOrganizationId()
        {
            return this.Channel.GetOrganizationId();
        }

        public IAsyncResult BeginGetOrganizationId(AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetOrganizationId(callback, asyncState);
        }

        public string EndGetOrganizationId(IAsyncResult result)
        {
            return this.Channel.EndGetOrganizationId(result);
        }

        public void UploadTestRules(RuleDesc[] rules, string strTestRulesId)
        {
            this.Channel.UploadTestRules(rules, strTestRulesId);
        }

        public IAsyncResult BeginUploadTestRules(RuleDesc[] rules, string strTestRulesId, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadTestRules(rules, strTestRulesId, callback, asyncState);
        }

        public void EndUploadTestRules(IAsyncResult result)
        {
            this.Channel.EndUploadTestRules(result);
        }

        public void DeleteTestRules(string strTestRulesId)
        {
            this.Channel.DeleteTestRules(strTestRulesId);
        }

        public IAsyncResult BeginDeleteTestRules(string strTestRulesId, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDeleteTestRules(strTestRulesId, callback, asyncState);
        }

        public void EndDeleteTestRules(IAsyncResult result)
        {
            this.Channel.EndDeleteTestRules(result);
        }

        public CategoryList DownloadCategories(string strTenantName)
        {
            return this.Channel.DownloadCategories(strTenantName);
        }

        public IAsyncResult BeginDownloadCategories(string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginDownloadCategories(strTenantName, callback, asyncState);
        }

        public CategoryList EndDownloadCategories(IAsyncResult result)
        {
            return this.Channel.EndDownloadCategories(result);
        }

        public void UploadCategories(ItemsSnapshotT<Category> categories, string strTenantName)
        {
            this.Channel.UploadCategories(categories, strTenantName);
        }

        public IAsyncResult BeginUploadCategories(ItemsSnapshotT<Category> categories, string strTenantName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadCategories(categories, strTenantName, callback, asyncState);
        }

        public void EndUploadCategories(IAsyncResult result)
        {
            this.Channel.EndUploadCategories(result);
        }
    }
}
