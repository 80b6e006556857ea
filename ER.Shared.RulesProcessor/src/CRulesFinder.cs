/*
 * Selects which rules apply to a message, either once for the whole message or separately for each
 * recipient. Both paths go through RuleApplies, which skips inactive rules, runs conditions and
 * then exceptions through the filters evaluator, and records them under the rule's trace entry.
 * The per-recipient path rewrites the message's recipient list, first to all recipients and then
 * to one, and restores it in a finally block. Recipients whose found rules have the same ID
 * sequence are gathered into one CRulesSet, and every set shares the one processing trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Trace;
using ER.Shared.RulesProcessor.Filters;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;

namespace ER.Shared.RulesProcessor
{
    /// <summary>
    /// The rules found for a message, in the order of the rules list.
    /// </summary>
    public class CRulesVector : List<IRule>
    {
        /// <summary>
        /// Equal only when both vectors hold the same rule IDs in the same order, so [A, B] and [B,
        /// A] count as different.
        /// </summary>
        public bool SameRules(CRulesVector other)
        {
            return this.Select(rule => rule.ID).SequenceEqual(other.Select(rule => rule.ID));
        }
    }

    public class CRulesSetsCollection : List<CRulesSet>
    {
    }

    /// <summary>
    /// Finds the rules that apply to a message: active rules whose conditions hold and none of whose
    /// exceptions hold. Split by recipients, each recipient gets the rules found with the message
    /// narrowed to that recipient, and recipients with the same rules share one set.
    /// </summary>
    public class CRulesFinder
    {
        private readonly IRulesProcessorContext m_context;
        private readonly IFiltersCollectionEvaluator m_evaluator;

        public CRulesFinder(IRulesProcessorContext context, IFiltersCollectionEvaluator evaluator)
        {
            m_context = context;
            m_evaluator = evaluator;
        }

        /// <summary>
        /// Tells from the filters that fired whether a rule's outcome may differ between recipients;
        /// when it can't, splitting doesn't evaluate the rule per recipient.
        /// </summary>
        public Func<IEnumerable<Filter>, bool> FilterEvalueationResultDependsOnRecipient { get; set; }

        public List<IRule> FindRulesWithoutSplittingMessage(IEnumerable<IRule> rules, IMessageProperties message, CProcessingTrace trace)
        {
            return rules.Where(rule => RuleApplies(rule, message, trace, new List<Filter>())).ToList();
        }

        /// <summary>
        /// A recipient for whom rulesForRecipient returns null is left out of every set. A
        /// recipient with no applying rules still joins a set with an empty vector. Example:
        /// recipients a, b and c finding [R1], [R1] and [] give {a, b}: [R1] and {c}: [].
        /// </summary>
        public IList<CRulesSet> FindRulesWithSplittingMessage(Func<IEmailPerson, IEnumerable<IRule>> rulesForRecipient, IMessageProperties message, CProcessingTrace trace)
        {
            List<IEmailPerson> recipients = message.Recipients.ToList();
            var sets = new CRulesSetsCollection();
            try
            {
                foreach (IEmailPerson recipient in recipients)
                {
                    IEnumerable<IRule> rules = rulesForRecipient(recipient);
                    if (rules == null)
                    {
                        continue;
                    }
                    var found = new CRulesVector();
                    foreach (IRule rule in rules)
                    {
                        // Each rule is first evaluated against all recipients, so the list
                        // narrowed for the previous rule is restored here.
                        message.Recipients.Clear();
                        recipients.ForEach(message.Recipients.Add);
                        var fired = new List<Filter>();
                        bool bApplies = RuleApplies(rule, message, trace, fired);
                        // When no predicate is set, every rule is evaluated again with the message
                        // narrowed to this recipient, and that result replaces the one for all
                        // recipients.
                        if (FilterEvalueationResultDependsOnRecipient == null || FilterEvalueationResultDependsOnRecipient(fired))
                        {
                            message.Recipients.Clear();
                            message.Recipients.Add(recipient);
                            bApplies = RuleApplies(rule, message, trace, new List<Filter>());
                        }
                        if (bApplies)
                        {
                            found.Add(rule);
                        }
                    }
                    CRulesSet set = FindExistingRulesSet(sets, found);
                    if (set == null)
                    {
                        sets.Add(new CRulesSet(new List<IEmailPerson> { recipient }, found, trace));
                    }
                    else
                    {
                        set.Recipients.Add(recipient);
                    }
                }
            }
            finally
            {
                // Restores the original recipients even when a rule evaluation throws.
                message.Recipients.Clear();
                recipients.ForEach(message.Recipients.Add);
            }
            return sets;
        }

        /// <summary>
        /// Virtual, so a subclass can group recipients differently; the default takes the first set
        /// with the same rule IDs in the same order.
        /// </summary>
        protected virtual CRulesSet FindExistingRulesSet(CRulesSetsCollection listRulesSets, CRulesVector vecRulesFound)
        {
            return listRulesSets.FirstOrDefault(set => set.Rules.SameRules(vecRulesFound));
        }

        private bool RuleApplies(IRule rule, IMessageProperties message, CProcessingTrace trace, ICollection<Filter> fired)
        {
            if (!rule.Active)
            {
                return false;
            }
            // Repeated evaluations of one rule, such as one per recipient, add to the same trace
            // entry; an inactive rule returns earlier and gets no entry.
            CTraceItemRule ruleTrace = trace.FindRuleTrace(rule.ID) ?? trace.AddRule(rule.Name, rule.ID, rule.Active);
            // A rule without conditions holds. Exceptions are evaluated only when the conditions
            // hold and at least one exception exists, so conditions holding plus an exception
            // holding means the rule does not apply.
            bool bConditions = rule.Conditions == null || m_evaluator.Proceed(rule.Conditions, message, ruleTrace.Conditions, fired);
            bool bException = bConditions && rule.Exceptions != null && rule.Exceptions.Count > 0 && m_evaluator.Proceed(rule.Exceptions, message, ruleTrace.Exceptions, fired);
            m_context.AgentLogFile.LogInfoMessage(string.Format("Rule '{0}': conditions {1}, exception {2}.", rule.Name, bConditions ? "hold" : "fail", bException ? "holds" : "does not hold"));
            return bConditions && !bException;
        }
    }
}
