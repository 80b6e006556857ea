using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Trace;
using C2Common.Patterns;
using ER.Engine.Common;
using System.ServiceModel;
using ER.Engine.MessageModel;
using ER.Engine.Processor;
using ER.Shared.RulesProcessor;
using ER.Engine.Processor.Preprocessor;
using ER.Engine.Processor.Notifs;
using System.Linq.Expressions;
using ER.Shared.RulesProcessor.Filters;
using Settings;
using Settings.Advanced;
using Settings.Filters;
using ER.Native.Lib.Interop.Licensing;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;
using EnumPersonType = ER.Shared.Settings.Filters.EnumPersonType;

namespace ER.Engine
{
    /// <summary>
    /// Mails processing unit
    /// </summary>
    public class MailsProcessingUnit : IMailsProcessingUnit
    {
        private IRulesProcessorContextFactory m_contextFactory;


        /// <summary>
        /// Creates unit with default rules processor context factory.
        /// </summary>
        public MailsProcessingUnit()
            : this(new CRulesProcessorContextFactory())
        {
        }


        /// <summary>
        /// Creates unit with custom rules processor context factory.
        /// </summary>
        /// <param name="contextFactory">rules processor context factory</param>
        public MailsProcessingUnit(IRulesProcessorContextFactory contextFactory)
        {
            // The factory creates a fresh context for each normal and bifurcated request.
            m_contextFactory = contextFactory;
        }


        #region IMailsProcessingUnit Members

        /// <summary>
        /// Proceed normal item and check if any rule should be applied. Call actions if needed.
        /// </summary>
        /// <param name="email">
        /// email message for proceed
        /// </param>
        /// <param name="bGenerateProcessingTrace">
        /// should process trace be generated
        /// </param>
        /// <returns>
        /// message processing data with BUT NOT WITH EXECUTION RESULTS!
        /// </returns>
        public MailProcessingResponse ProcessNormalItem(Email email, bool bGenerateProcessingTrace)
        {
            // Production rules are looked up per tenant from engine state. An empty tenant is
            // passed as it is.
            return ProcessNormalItemIntern(email, bGenerateProcessingTrace, tenant => CSingletonT<CEngineState>.Instance.GetRules(tenant), m_contextFactory);
        }



        /// <summary>
        /// Proceed bifuracted (for a subset of recipients) item and check if any rule should be applied. Call actions if needed.
        /// </summary>
        /// <param name="email">
        /// email message for proceed
        /// </param>
        /// <param name="iRulesSetID">
        /// Id of rule settings which should be used.
        /// They are in-memory stored and select them ExchangeRules need to provide them ID created during 
        /// ProcessNormalItem call
        /// </param>
        /// <param name="bGenerateProcessingTrace">
        /// should process trace be generated
        /// </param>
        /// <returns>
        /// message processing data with BUT NOT WITH EXECUTION RESULTS!
        /// </returns>
        public MailProcessingResponse ProcessBifurcatedItem(Email email, int iRulesSetID, bool bGenerateProcessingTrace)
        {
            return ProcessBifurcatedItemIntern(email, iRulesSetID, bGenerateProcessingTrace, m_contextFactory);
        }


        /// <summary>
        /// Proceed enveloped item and check if any rule should be applied. Call actions if needed.
        /// </summary>
        /// <param name="email">
        /// email message for proceed
        /// </param>
        /// <param name="iRulesSetID">
        /// Id of rule settings which should be used.
        /// They are in-memory stored and select them ExchangeRules need to provide them ID created during 
        /// ProcessNormalItem call
        /// </param>
        /// <param name="bGenerateProcessingTrace">
        /// should process trace be generated
        /// </param>
        /// <returns>
        /// message processing data with BUT NOT WITH EXECUTION RESULTS!
        /// </returns>
        public MailProcessingResponse ProcessSecureItemEnvelope(Email email, int iRulesSetID, bool bGenerateProcessingTrace)
        {
            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("New request. ProcessEnvelopedSecureItem.");
            CSingletonT<CEngineState>.Instance.LogFile.ResetIfNecessary();
            // The timing scope covers the whole request, including the early returns.
            using (new CProcessingTimeCalculator())
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMulitiline(String.Format("Subject: {0} MessageID: {1}",
                                                                             email.Subject,
                                                                             email.MessageID));

                var response = new MailProcessingResponse();

                var processingTrace = new CProcessingTrace(CSingletonT<CEngineState>.Instance.LogFile, bGenerateProcessingTrace);

                if (bGenerateProcessingTrace)
                {
                    response.Trace = processingTrace;
                }

                // This path builds its context directly rather than through the unit's factory.
                var contextRulesProcessor = new CRulesProcessorContext();

                try
                {
                    // With an expired licence, no rule is run. Only the licensing notifications
                    // are returned.
                    var licenseInfo = CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo;
                    // If license expired process just controll licensing rules.
                    if (licenseInfo.IsExpired())
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("License has expired.");
                        CheckGeneratedNotifs(response);
                        return response;
                    }
                    var message = new CMessage(email);
                    // The flag marks the message as a secure envelope for the rule executor.
                    message.IsSecureMessageEnvelope = true;
                    var advancedSettings = CSingletonT<CEngineState>.Instance.AdvancedSettings;
                    var tenantsCalculator = new CTenantCalculator(message);
                    contextRulesProcessor.OrganizationContext.Tenant = tenantsCalculator.SenderTenant;
                    if (CSingletonT<CEngineState>.Instance.OrganizationInfo != null)
                    {
                        contextRulesProcessor.OrganizationContext.OrganizationId = CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid;
                    }
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Processing rules without splitting.");
                    CSingletonT<CEngineState>.Instance.GetRules(tenantsCalculator.SenderTenant);

                    var dummyActionsContainer = new CPreprocessorActionsContainer();
                    var filterEvaluator = new CFiltersCollectionEvaluatorEx(contextRulesProcessor, dummyActionsContainer);
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Processing rules without splitting.");
                    // Removing the set means the id is consumed even when no rule in it runs.
                    var secureItemRules = CSingletonT<CEngineState>.Instance.SecureItemsRules.RemoveRules(iRulesSetID);

                    // Empty or missing sets end the request without running any action. Licence
                    // notifications are also skipped in that case.
                    if (secureItemRules == null || secureItemRules.ToList().Count <= 0)
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("No rules found for the message. Exiting.");
                        return response;
                    }

                    var rulesExecutor = new CRulesExecutor(contextRulesProcessor);

                    rulesExecutor.Proceed(secureItemRules, message, response, processingTrace);

                    CheckGeneratedNotifs(response);

                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Finished processing request.");
                    return response;
                }
                catch (Exception exc)
                {
                    // The set is removed again here because the failure may happen before it was
                    // taken out above. This keeps a failed request from leaving its set stored.
                    CSingletonT<CEngineState>.Instance.SecureItemsRules.RemoveRules(iRulesSetID);
                    CSingletonT<CEngineState>.Instance.LogFile.LogException(exc);
                    // Errors reach the WCF client as a FaultException carrying only the message
                    // text. Details are kept in the log.
                    throw new FaultException(exc.Message);
                }
            }
        }



        /// <summary>
        /// Proceed normal item and check if any rule should be applied. Call actions if needed.
        /// </summary>
        /// <param name="email">
        /// email message for proceed
        /// </param>
        /// <param name="strTestRulesId">
        /// settings identifier sotred in in-memory settings
        /// </param>
        /// <param name="bGenerateProcessingTrace">
        /// should process trace be generated
        /// </param>
        /// <returns>
        /// message processing data with BUT NOT WITH EXECUTION RESULTS!
        /// </returns>
        public MailProcessingResponse ProcessTestItem(Email email, string strTestRulesId, bool bGenerateProcessingTrace)
        {
            // The rules come from the test settings stored under strTestRulesId for every tenant.
            Func<string, RulesSettings> rulesProvider = strRulesTesterSettingsId => CSingletonT<CEngineState>.Instance.GetTestRules(strTestRulesId);

            // The test context factory is given the message creation time, so the context is built
            // around that time.
            return ProcessNormalItemIntern(email, bGenerateProcessingTrace, rulesProvider, new RulesProcessorContextTestFactory(email.MessageCreationTime));
        }


        /// <summary>
        /// Proceed bifuracted (for a subset of recipients) test item and check if any rule should be applied. Call actions if needed.
        /// </summary>
        /// <param name="email">
        /// email message for proceed
        /// </param>
        /// <param name="iRulesSetID">
        /// Id of rule settings which should be used.
        /// They are in-memory stored and select them ExchangeRules need to provide them ID created during 
        /// ProcessNormalItem call
        /// </param>
        /// <param name="bGenerateProcessingTrace">
        /// should process trace be generated
        /// </param>
        /// <returns>
        /// message processing data with BUT NOT WITH EXECUTION RESULTS!
        /// </returns>
        public MailProcessingResponse ProcessTestBifurcatedItem(Email email, int iRulesSetID, bool bGenerateProcessingTrace)
        {
            // Test bifurcation uses the same stored sets as normal processing but a test context.
            return ProcessBifurcatedItemIntern(email, iRulesSetID, bGenerateProcessingTrace, new RulesProcessorContextTestFactory(email.MessageCreationTime));
        }


        /// <summary>
        /// Return processing statistics
        /// </summary>
        /// <returns>
        /// actual processing statistics
        /// </returns>
        /// <exception cref="FaultException">
        /// unexpected error when process request
        /// </exception>
        public MailProcessingStats GetProcessingStats()
        {
            try
            {
                return CSingletonT<CEngineState>.Instance.StatsCalculator.CurrentStats;
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex);

                // Errors reach the WCF client as a FaultException carrying only the message text.
                // Details are kept in the log.
                throw new FaultException(ex.Message);
            }
        }



        /// <summary>
        /// Return given binary data
        /// </summary>
        /// <param name="binaryData"></param>
        /// <returns>the same data like a parameter</returns>
        public byte[] ReturnBinaryData(byte[] binaryData)
        {
            // The data is returned unchanged.
            return binaryData;
        }

        #endregion


        #region processing items

        private MailProcessingResponse ProcessNormalItemIntern(Email email, bool bGenerateProcessingTrace, Func<string, RulesSettings> rulesProvider, IRulesProcessorContextFactory rulesProcessorContextFactory)
        {      
            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("New request. ProcessNormalItem.");
            CSingletonT<CEngineState>.Instance.LogFile.ResetIfNecessary();
            // The timing scope covers the whole request, including the early returns.
            using (new CProcessingTimeCalculator())
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMulitiline(String.Format("Subject: {0} MessageID: {1}",
                                                                             email.Subject,
                                                                             email.MessageID));

                var response = new MailProcessingResponse();

                var processingTrace = new CProcessingTrace(CSingletonT<CEngineState>.Instance.LogFile, bGenerateProcessingTrace);

                if (bGenerateProcessingTrace)
                {
                    // The trace is attached to the response only on request. Entries are collected
                    // either way and passed to the log file.
                    response.Trace = processingTrace;
                }

                // Each request gets its own context, so tenant and organization values do not leak
                // between requests.
                var contextRulesProcessor = rulesProcessorContextFactory.Create();

                try
                {
                    var licenseInfo = CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo;
                    // If license expired process just controll licensing rules.
                    if (licenseInfo.IsExpired())
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("License has expired.");
                        CheckGeneratedNotifs(response);
                        return response;
                    }

                    var message = new CMessage(email);
                    var advancedSettings = CSingletonT<CEngineState>.Instance.AdvancedSettings;
                    var tenantsCalculator = new CTenantCalculator(message);
                    // The sender tenant selects the base settings. Recipient tenants are resolved
                    // separately.
                    contextRulesProcessor.OrganizationContext.Tenant = tenantsCalculator.SenderTenant;
                    if (CSingletonT<CEngineState>.Instance.OrganizationInfo != null)
                    {
                        contextRulesProcessor.OrganizationContext.OrganizationId = CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid;
                    }
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Processing rules without splitting.");
                    // Settings are used without a null check below, so the provider must return
                    // settings for the sender tenant.
                    var settings = rulesProvider(tenantsCalculator.SenderTenant);
                    var actionsContainer = new CPreprocessorActionsContainer();
                    var filterEvaluator = new CFiltersCollectionEvaluatorEx(contextRulesProcessor, actionsContainer);
                    var rulesFinder = new CRulesFinder(contextRulesProcessor, filterEvaluator);
                    var allRules = GetAllTenantsRulesForMessage(message, tenantsCalculator, settings, rulesProvider);
                    // This first search runs over the sender tenant's rules plus every recipient
                    // tenant's rules. Its result decides whether the unsubscribe mechanism forces
                    // a split.
                    var rules = rulesFinder.FindRulesWithoutSplittingMessage(allRules, message, processingTrace);

                    var shouldSplitForUnsubcribeRule = ShouldSplitForUnsubscribeMechanizm(rules);
                    var splitBecauseOfOneNPrimaryTenantRules = false;
                    // A message with more recipients is split when unsubscribe rules are used, splitting is enabled
                    // in advanced settings, or tenants are enabled and the sender has no tenant.
                    if (message.Recipients.Count > 1) {
                        // Splitting is considered only with two or more recipients, since a single
                        // recipient cannot be split.
                        splitBecauseOfOneNPrimaryTenantRules = shouldSplitForUnsubcribeRule || advancedSettings.SplitMessages || (tenantsCalculator.TenantsEnabled && String.IsNullOrEmpty(tenantsCalculator.SenderTenant));
                    }
                    if (!splitBecauseOfOneNPrimaryTenantRules)
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Processing rules without splitting.");
                        var preprocessorActionsExecutor = new CPreprocessorActionsExecutor(contextRulesProcessor, actionsContainer);

                        // Preprocessor actions run before the rule count check, so they apply even
                        // when no rule matched.
                        preprocessorActionsExecutor.Proceed(message, response);

                        if (rules.Count <= 0)
                        {
                            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("No rules found for the message. Exiting.");
                            return response;
                        }

                        var rulesExecutor = new CRulesExecutor(contextRulesProcessor);

                        rulesExecutor.Proceed(rules, message, response, processingTrace);
                    }
                    else
                    {
                        if (shouldSplitForUnsubcribeRule)
                        {
                            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Spliting message for all recipients.");
                            // Unsubscribe rules need every recipient handled on their own, so the
                            // per-recipient finder replaces the default one. For the other split
                            // reasons the default finder is kept.
                            rulesFinder = new CRulesFinderRecipientsSplitting(contextRulesProcessor, filterEvaluator);
                        }

                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Processing rules with splitting.");

                        // This is called per recipient. It returns null when tenants are enabled
                        // and the recipient has no tenant, or when that tenant has no settings. In
                        // those cases the recipient gets no rules from it.
                        Func<IEmailPerson, IEnumerable<IRule>> rulesForRecipientProvider = user =>
                        {
                            var tenant = tenantsCalculator.GetTenantForUser(user);
                            if (tenantsCalculator.TenantsEnabled && String.IsNullOrEmpty(tenant))
                            {
                                return null;
                            }
                            // This reassigns the outer settings variable, so after splitting it
                            // holds the last recipient's settings.
                            settings = rulesProvider(tenant);
                            if (settings == null)
                            {
                                return null;
                            }
                            return settings.Rules.Cast<IRule>();
                        };

                        // The evaluation result depends on the recipient when a recipient user filter
                        // or a message direction filter has fired.
                        Func<IEnumerable<Filter>, bool> filterEvalueationResultDependsOnRecipient = firedFilters => firedFilters.Any(filter => (filter as FilterUser)?.PersonType == EnumPersonType.Recipient || filter is FilterMessageDirection);
                        rulesFinder.FilterEvalueationResultDependsOnRecipient = filterEvalueationResultDependsOnRecipient;
                        // Prevent from collecting old data.
                        processingTrace.ClearTraceList();
                        var setsRules = rulesFinder.FindRulesWithSplittingMessage(rulesForRecipientProvider, message, processingTrace);                     

                        var preprocessorActionsExecutor = new CPreprocessorActionsExecutor(contextRulesProcessor, actionsContainer);

                        // As in the non-splitting branch, preprocessor actions run even when no
                        // rule set is found.
                        preprocessorActionsExecutor.Proceed(message, response);

                        if (setsRules.Count <= 0)
                        {
                            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("No rules found for the message. Exiting.");
                            return response;
                        }

                        // This executes the first recipient group now and returns a fork action
                        // for the rest.
                        BifurcateAndExecuteRules(message, setsRules, contextRulesProcessor, response);
                    }

                    CheckGeneratedNotifs(response);

                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Finished processing request.");
                    return response;
                }
                catch (Exception exc)
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogException(exc);
                    // Errors reach the WCF client as a FaultException carrying only the message
                    // text. Details are kept in the log.
                    throw new FaultException(exc.Message);
                }
            }
        }


        private MailProcessingResponse ProcessBifurcatedItemIntern(Email email, int iRulesSetID, bool bGenerateProcessingTrace, IRulesProcessorContextFactory rulesProcessorContextFactory)
        {            
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("New request. ProcessBifurcatedItem.");

                CSingletonT<CEngineState>.Instance.LogFile.ResetIfNecessary();

                // The timing scope covers the whole request, including the early returns.
                using (new CProcessingTimeCalculator())
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMulitiline(String.Format("Subject: {0} MessageID: {1}",
                                                                             email.Subject,
                                                                             email.MessageID));

                    var response = new MailProcessingResponse();

                    var processingTrace = new CProcessingTrace(CSingletonT<CEngineState>.Instance.LogFile, bGenerateProcessingTrace);

                    if (bGenerateProcessingTrace)
                    {
                        response.Trace = processingTrace;
                    }

                    var contextRulesProcessor = rulesProcessorContextFactory.Create();

                    // The organization id is set only when organization info is loaded. Otherwise
                    // the context keeps its default.
                    if (CSingletonT<CEngineState>.Instance.OrganizationInfo != null)
                    {
                        contextRulesProcessor.OrganizationContext.OrganizationId = CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid;;
                    }

                    var licenseInfo = CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo;
                    // The licence is checked after the organization id is set but before the
                    // stored set is removed. An expired licence therefore leaves the set stored
                    // under its id.
                    if (licenseInfo.IsExpired())
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("License is expired");
                        CheckGeneratedNotifs(response);
                        return response;
                    }

                    // RemoveRules takes the set out of memory, so each id can be used once. A
                    // repeated call with the same id finds nothing and returns an empty response.
                    var rules = CSingletonT<CEngineState>.Instance.BifurcatedRules.RemoveRules(iRulesSetID);

                    // A null here means the id is unknown, for example because the in-memory store
                    // was emptied. No rule is executed on the message.
                    if (rules == null)
                    {
                        CSingletonT<CEngineState>.Instance.LogFile.LogErrorMessage(String.Format(
                            "Failed to find rules set {0} for bifurcated message. Probably ExchangeRules service has been restarted and have lost it's settings. No action will be performed on the message.",
                            iRulesSetID));
                        return response;
                    }

                    var totalNumOfProcessedActions = 0;
                    var message = new CMessage(email);
                    var tenantsCalculator = new CTenantCalculator(message);
                    // Only the sender tenant is set here. Recipient tenants were already applied
                    // when the sets were built.
                    contextRulesProcessor.OrganizationContext.Tenant = tenantsCalculator.SenderTenant;
                    totalNumOfProcessedActions += BifurcateAndExecuteRules(message, rules, contextRulesProcessor, response);

                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Finished");

                    CheckGeneratedNotifs(response);

                    return response;
                }
            }
            catch (Exception exc)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(exc);
                // Errors reach the WCF client as a FaultException carrying only the message text.
                // Details are kept in the log.
                throw new FaultException(exc.Message);
            }
        }


        private bool ShouldSplitForUnsubscribeMechanizm(IList<IRule> rules)
        {
            // Any unsubscribe use among the found rules forces per-recipient splitting.
            return CRulesUtils.IsUnsubscribeMechanismUsed(rules);
        }


        /// <summary>
        /// Bifurcate rules and perform actions on them.
        /// </summary>
        /// <param name="message">Recieved message information</param>
        /// <param name="setsRules">rules sorted to execute on recipients</param>
        /// <param name="contextRulesProcessor">rules processing context</param>
        /// <param name="response">response client should send back</param>
        /// <returns>total number of processed action</returns>
        private int BifurcateAndExecuteRules(CMessage message, IList<CRulesSet> setsRules, CRulesProcessorContext contextRulesProcessor, MailProcessingResponse response)
        {
            int totalNumOfProcessedActions = 0;
            if (setsRules.Count <= 0)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("No rules found for the message. Exiting.");
                return 0;
            }

            // This needs at least one set. Both callers return earlier when the list is empty or
            // null.
            CRulesSet firstRuleSet = setsRules[0];

            // The first set may carry no trace of its own, so an empty trace is used then.
            CProcessingTrace processingTrace = firstRuleSet.ProcessingTrace ?? new CProcessingTrace();

            // A single set runs on the message as it is, with no fork action.
            if (setsRules.Count > 1)
            {
                var otherRulesSets = setsRules.Skip(1).ToList();

                // The remaining sets are parked in engine state, and the returned id travels to
                // the caller inside the fork action. The caller then calls ProcessBifurcatedItem
                // with that id for the other recipients. With three sets A, B and C, this call
                // executes A and stores [B, C]. The next call executes B and stores [C]. The last
                // call has a single set, so it executes C without forking.
                int rulesSetId = CSingletonT<CEngineState>.Instance.BifurcatedRules.AddRules(otherRulesSets);

                var action = new MailActionFork(firstRuleSet.Recipients, rulesSetId);
                response.Actions.Add(action);

                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(String.Format("Splitting message for recipients '{0}'", action));
            }
            else
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(String.Format("Processing message without splitting."));
            }

            // The message is narrowed to the first set's recipients only while its rules run, so
            // actions see just that group. The full list is restored afterwards, so the caller's
            // message keeps all its recipients.
            var recepientsBackup = new List<IEmailPerson>(message.Recipients);

            message.Recipients.Clear();

            foreach (IEmailPerson emailPerson in firstRuleSet.Recipients)
            {
                message.Recipients.Add(emailPerson);
            }

            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(String.Format("Processing rules: {0}", firstRuleSet.Rules));

            var rulesExecutor = new CRulesExecutor(contextRulesProcessor);

            rulesExecutor.Proceed(firstRuleSet.Rules, message, response, processingTrace);

            // The response trace is replaced by the first set's trace, whatever the caller asked
            // for.
            response.Trace = processingTrace;

            totalNumOfProcessedActions += rulesExecutor.NumOfProcessedActions;

            // The restore runs only when execution returns normally. An exception from the
            // executor leaves the message holding just the first set's recipients.
            message.Recipients.Clear();

            foreach (IEmailPerson recepient in recepientsBackup)
            {
                message.Recipients.Add(recepient);
            }

            return totalNumOfProcessedActions;
        }

        #endregion private functions


        /// <summary>
        /// Notification failures are logged and swallowed, so they never fail the mail request.
        /// </summary>
        private void CheckGeneratedNotifs(MailProcessingResponse response)
        {
            try
            {
                var notifsSenders = CSingletonT<CEngineState>.Instance.NotifsSenders;
                if (notifsSenders != null)
                {
                    // The demo reminder is checked on every request that reaches this point,
                    // including requests with an expired licence.
                    notifsSenders.SenderDemoReminder.Proceed();
                    // Notifications gathered so far go back to the caller as one extra action.
                    response.Actions.Add(notifsSenders.CollectedNotifs);
                }
            }
            catch (Exception exc)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(exc, "Failed to send demo reminder critical notifications.");
            }
        }
        
        private List<IRule> GetAllTenantsRulesForMessage(CMessage message, CTenantCalculator tenantsCalculator, RulesSettings settings, Func<string, RulesSettings> rulesProvider)
        {
            // The sender tenant's rules come first. Recipient tenants' rules are appended after
            // them in recipient order.
            var rules = settings.Rules.Cast<IRule>().ToList();
            if (tenantsCalculator.TenantsEnabled)
            {
                // Each recipient adds its tenant's rules. Two recipients in the same tenant
                // therefore add that tenant's rules twice.
                foreach (var to in message.Recipients)
                {
                    var tenant = tenantsCalculator.GetTenantForUser(to);
                    // Recipients without a tenant contribute no rules while tenants are enabled.
                    if (tenantsCalculator.TenantsEnabled && String.IsNullOrEmpty(tenant))
                    {
                        continue;
                    }
                    var tenantSettings = rulesProvider(tenant);
                    if (tenantSettings != null)
                    {
                        rules.AddRange(tenantSettings.Rules.Cast<IRule>());
                    }
                }
            }
            return rules;
        }


    }
}
