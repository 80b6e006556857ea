/*
 * Evaluates user filters against the sender or each recipient of a message. The public Proceed
 * sets the address to check, clears the result, and dispatches the filter through m_methods to the
 * private handler for its type. Each handler works out its answer from the address, the directory
 * caches or a directory entry and passes it to Report. Report records a trace condition and sets
 * the result that the loop reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C2Common.AD;
using C2Common.Multimethods;
using Common;
using Common.AD;
using Common.Trace;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;

namespace ER.Shared.RulesProcessor.Filters
{
    /// <summary>
    /// Evaluates a user filter for the message's sender, or for its recipients, where it holds when
    /// it holds for any of them. Each filter type has its handler in m_methods; engines add theirs.
    /// </summary>
    public class CUserFilterEvaluator
    {
        /// <summary>
        /// The bit of userAccountControl that marks a disabled account: 514 (512 | 2) is disabled,
        /// 512 is not.
        /// </summary>
        private const int UF_ACCOUNTDISABLE = 2;

        protected CMethodsContainer<Filter> m_methods = new CMethodsContainer<Filter>();
        /// <summary>
        /// State of the evaluation in progress, set by the public Proceed and read or written by
        /// the handlers.
        /// </summary>
        protected CTraceItemConditionCollection m_trace;
        protected bool m_bResult;
        protected IRulesProcessorContext m_context;
        protected UserAddress m_addressToCheck;

        public CUserFilterEvaluator(IRulesProcessorContext context)
        {
            m_context = context;
            m_methods.Add(new CMethodPtr<FilterUserIsMemberOfGroup, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserOrganizationalUnit, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserIsAdUser, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserInternal, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserExternal, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserDisabled, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserSmtpAddress, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterUserAdProperty, Filter>(Proceed));
        }

        /// <summary>
        /// A recipient filter on a message with no recipients gives false. Evaluation stops at the
        /// first person for whom the filter holds, so later persons leave no trace condition.
        /// </summary>
        public bool Proceed(FilterUser filter, IMessageProperties message, CTraceItemConditionCollection trace)
        {
            m_trace = trace;
            IEnumerable<IEmailPerson> persons = filter.PersonType == EnumPersonType.Sender ? new[] { message.Sender } : (IEnumerable<IEmailPerson>)message.Recipients;
            foreach (IEmailPerson person in persons)
            {
                m_addressToCheck = person.Address;
                // Cleared for each person, so a handler that reports nothing counts as false
                // rather than keeping the previous person's result.
                m_bResult = false;
                m_methods.Invoke(filter);
                if (m_bResult)
                {
                    return true;
                }
            }
            return false;
        }

        private void Proceed(FilterUserIsMemberOfGroup filter)
        {
            Report(filter, "is member of", filter.DistinguishedName.Value, m_context.GroupsCache.UserIsMemberOf(m_addressToCheck, filter.DistinguishedName.Value));
        }

        private void Proceed(FilterUserOrganizationalUnit filter)
        {
            string strDn = UserDistinguishedName();
            // The leading comma means the user must sit below the unit:
            // CN=Ann,OU=East,OU=Sales,DC=corp,DC=com matches OU=Sales,DC=corp,DC=com, while the
            // unit's own DN does not.
            Report(filter, "is in organizational unit", filter.DistinguishedName.Value, strDn != null && strDn.EndsWith("," + filter.DistinguishedName.Value, StringComparison.OrdinalIgnoreCase));
        }

        private void Proceed(FilterUserIsAdUser filter)
        {
            Report(filter, "is", filter.DistinguishedName.Value, string.Equals(UserDistinguishedName(), filter.DistinguishedName.Value, StringComparison.OrdinalIgnoreCase));
        }

        private void Proceed(FilterUserInternal filter)
        {
            Report(filter, "is", "internal", IsInternal());
        }

        private void Proceed(FilterUserExternal filter)
        {
            // External is the negation of internal, so an address of unknown location that the
            // directory does not know, or that is not searched for, counts as external.
            Report(filter, "is", "external", !IsInternal());
        }

        private void Proceed(FilterUserDisabled filter)
        {
            var user = m_context.UsersCache.FindUser(m_addressToCheck);
            string strControl = user == null ? null : user.GetValue("userAccountControl");
            int nControl;
            // A user the cache does not find, or a value that is not an integer, counts as not
            // disabled.
            Report(filter, "is", "disabled", int.TryParse(strControl, out nControl) && (nControl & UF_ACCOUNTDISABLE) != 0);
        }

        private void Proceed(FilterUserSmtpAddress filter)
        {
            Report(filter, "address is", filter.SmtpAddress, new AddressVector(filter.SmtpAddress).MatchAddress(m_addressToCheck.SmtpAddress));
        }

        private void Proceed(FilterUserAdProperty filter)
        {
            string strDn = UserDistinguishedName();
            IADValue value = null;
            if (strDn != null)
            {
                // The property is read from the user's directory entry during evaluation, not from
                // the users cache; without a DN the filter does not hold.
                using (var entry = new CDirectoryEntry("LDAP://" + strDn))
                {
                    value = entry.GetPropertyValueEx(filter.Criterion.PropertyName.LdapName);
                }
            }
            Report(filter, filter.Criterion.PropertyName.LdapName + " " + filter.Criterion.ComparsionType, Convert.ToString(filter.Criterion.Value), value != null && ADValuesComparator.Compare(value, filter.Criterion));
        }

        private bool IsInternal()
        {
            return new CUserAddressClassifier().IsAddressInternal(m_addressToCheck, m_context.UserFilterOptions, m_context.AgentLogFile, m_context.UsersCache);
        }

        private string UserDistinguishedName()
        {
            // Null when the address carries no DN and the directory does not know its mail
            // address.
            return string.IsNullOrEmpty(m_addressToCheck.DistinguishedName) ? m_context.UsersCache.FindUserDistinguishedName(m_addressToCheck.SmtpAddress) : m_addressToCheck.DistinguishedName;
        }

        private void Report(FilterUser filter, string strOperator, string strValue, bool bResult)
        {
            CTraceItemCondition condition = new CTraceItemCondition(filter.PersonType + " " + m_addressToCheck.SmtpAddress, strOperator, strValue);
            // The condition is added to the trace before its result is reported, and m_bResult is
            // what the public Proceed checks after the handler returns.
            m_trace.Add(condition);
            m_bResult = bResult;
            condition.ReportResult(bResult);
        }
    }
}
