/*
 * Extends the user filter evaluator with a blacklist check by registering a handler for
 * FilterUserBelongsToBlacklist in the base class's method table. The handler finds the tenant's
 * blacklist and first tests the checked address for an exact match, ignoring case. It then tests
 * the address against each wildcard entry and reports the outcome on a trace condition.
 */
using System;
using System.Linq;
using Common;
using Common.Trace;
using ER.CloudStorage.Common;
using ER.Shared.RulesProcessor.Filters;
using ER.Shared.RulesProcessor;
using ER.Shared.Settings.Filters;
using C2Common.LogFile;
using C2Common.Patterns;
using C2Common.Multimethods;
using System.Text.RegularExpressions;
using Settings.Filters;

namespace ER.Engine.Processor
{
    internal class CUserFilterEvaluatorEx : CUserFilterEvaluator
    {
        public CUserFilterEvaluatorEx(IRulesProcessorContext context)
            : base(context)
        {
            m_methods.Add(new CMethodPtr<FilterUserBelongsToBlacklist, Filter>(Proceed));
        }

        private void Proceed(FilterUserBelongsToBlacklist filter)
        {
            CTraceItemCondition condition = new CTraceItemCondition(filter.PersonType.ToString(), "belongs to blacklist", filter.Blacklist.Name, null);
            m_trace.Add(condition);
            // The result starts as false, so a missing blacklist and an address with no match both
            // report false.
            m_bResult = false;

            BlacklistsSettings settings = CEngineState.Instance.BlacklistsSettings;

            Blacklist blacklist = settings.GetBlacklist(m_context.OrganizationContext.Tenant, filter.Blacklist.ID);
            if (blacklist == null)
            {
                m_context.AgentLogFile.LogErrorMessage(string.Format("Blacklist '{0}' for tenant '{1}' not found", filter.Blacklist.Name, m_context.OrganizationContext.Tenant));
                condition.ReportResult(m_bResult);
                return;
            }
            BlacklistedAddress exatctMatch = blacklist.Items.Where(e => string.Equals(e.Address, m_addressToCheck.SmtpAddress, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            if (exatctMatch != null)
            {
                m_bResult = true;
                condition.ReportResult(m_bResult);
                return;
            }

            var wildcardItems = blacklist.Items.Where(e => e.Address.Contains('*'));

            foreach (var wildcardItem in wildcardItems)
            {
                string strPattern = Regex.Escape(wildcardItem.Address);
                // Escaping first keeps dots and other regex characters literal, and each star then
                // matches any run of characters other than '$', whitespace, ',' and ';'. For
                // example, the entry 'ab*' becomes '^ab[^$\s,;]*$', which matches 'abc' but not
                // 'ab c'.
                strPattern = "^" + strPattern.Replace("\\*", "[^$\\s,;]*") + "$";

                Match match = Regex.Match(m_addressToCheck.SmtpAddress, strPattern, RegexOptions.IgnoreCase);

                if (match.Success)
                {
                    m_bResult = true;
                    condition.ReportResult(m_bResult);
                    return;
                }
            }

            condition.ReportResult(m_bResult);
        }
    }
}
