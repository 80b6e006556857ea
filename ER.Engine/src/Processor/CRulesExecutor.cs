/*
 * Runs the actions of a set of rules against one message, records the results in the processing
 * trace and collects actions in a shared response. Proceed first asks CRulesActionsAnalyzer
 * whether an envelope is needed, and if so gets the wrap action before any rule runs. It then
 * processes each rule's actions in turn and appends the wrap action last. Each action runs through
 * CActionsExecutor, and an action that throws an ordinary exception is logged and skipped without
 * stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Settings;
using ER.Engine.MessageModel;
using Common.Trace;
using C2Common.LogFile;
using ER.Engine.Settings;
using ER.Shared.RulesProcessor.Filters;
using ER.Shared.Settings;
using ER.Shared.RulesProcessor;
using ER.Engine.Common;

namespace ER.Engine.Processor
{
    internal class CRulesExecutor
    {
        private CRulesProcessorContext m_context;
        private CActionsExecutor m_executor;
        private CRulesActionsAnalyzer m_actionSupportEvaluator;
        /// <summary>
        /// Counts the actions that finished without an exception in the latest Proceed call; it is
        /// reset to zero at the start of each call.
        /// </summary>
        private int m_iNumOfProcessedActions;

        //aggregated response from all executed rules
        private Common.MailProcessingResponse m_response;

        public CRulesExecutor(CRulesProcessorContext context)
        {
            m_context = context;
            m_executor = new CActionsExecutor(context);
        }

        public int NumOfProcessedActions
        {
            get { return m_iNumOfProcessedActions; }
        }

        public void Proceed(IEnumerable<IRule> rules, CMessage message, Common.MailProcessingResponse response, global::Common.Trace.CProcessingTrace trace)
        {
            m_iNumOfProcessedActions = 0;

            m_response = response;

            IMailAction ruleEnvelopeAction = null;
            // The analyzer is kept in a field because ProcessRuleActions reads it, so Proceed must
            // set it before any rule is processed.
            m_actionSupportEvaluator = new CRulesActionsAnalyzer(rules, message);
            if (m_actionSupportEvaluator.RequireEnvelope())
            {
                CActionExecutorWrapMessage envelopeActionExecutor = new CActionExecutorWrapMessage(m_context, message);
                ruleEnvelopeAction = envelopeActionExecutor.Proceed(rules);
            }

            foreach (IRule rule in rules)
            {
                // A rule already present in the trace keeps its entry and gains further action
                // items, instead of being added a second time.
                CTraceItemRule traceRule = trace.FindRuleTrace(rule.ID);
                if (traceRule == null)
                {
                    traceRule = trace.AddRule(rule.Name, rule.ID, rule.Active);
                }

                ProcessRuleActions(rule.Actions, message, traceRule.Actions);
            }

            if (ruleEnvelopeAction != null)
            {
                m_response.Actions.Add(ruleEnvelopeAction);
            }

        }

        private void ProcessRuleActions(ER.Shared.Settings.CRuleActionsContainer actions, CMessage message, CTraceItemActionCollection traceActions)
        {
            m_context.AgentLogFile.LogInfoMessage("");
            m_context.AgentLogFile.LogInfoMessage("-- Performing actions --");

            for (int iActionIndex = 0; iActionIndex < actions.Count; iActionIndex++)
            {
                IRuleActionDesc action = actions[iActionIndex];

                // Actions the analyzer rejects are reported in the log and the trace as not
                // runnable on encrypted or signed mail, and are not counted.
                if (!m_actionSupportEvaluator.IsActionSupported(action))
                {
                    string strMessage = string.Format("Action \"{0}\" cannot be executed on encrypted or digitally signed message.", action.DisplayName);
                    m_context.AgentLogFile.LogInfoMessage(strMessage);
                    traceActions.Add(new CTraceItemAction(strMessage));

                    continue;
                }


                try
                {
                    m_executor.Proceed(action, message, traceActions, m_response);
                    m_iNumOfProcessedActions++;
                }
                catch(System.Threading.ThreadAbortException exc)
                {
                    m_context.AgentLogFile.LogException(exc, string.Format("Failed to execute action '{0}'.", action.DisplayName));
                }
                catch (Exception exc)
                {
                    // The error is attached to the newest trace action, which belongs to an
                    // earlier action if the failing one added none.
                    CTraceItemAction lastTraceAction = traceActions.LastOrDefault();
                    if (lastTraceAction != null)
                    {
                        lastTraceAction.LogErrorMessage(exc.Message);
                    }

                    m_context.AgentLogFile.LogException(exc, string.Format("Failed to execute action '{0}'.", action.DisplayName));

                    continue;
                }
            }
        }
    }
}
