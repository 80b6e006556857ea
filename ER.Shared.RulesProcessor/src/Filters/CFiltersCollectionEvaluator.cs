using System.Collections.Generic;
using System.Linq;
using C2Common.Multimethods;
using Common;
using Common.Trace;
using ER.Shared.Settings.Filters;

namespace ER.Shared.RulesProcessor.Filters
{
    /// <summary>
    /// Tells whether a message meets a collection of filters.
    /// </summary>
    public interface IFiltersCollectionEvaluator
    {
        /// <summary>
        /// The filters that held are added to firedFilters.
        /// </summary>
        bool Proceed(FilterCollection filters, IMessageProperties message, CTraceItemConditionCollection trace, ICollection<Filter> firedFilters);
    }

    /// <summary>
    /// Evaluates a filter collection: its filters must all hold, except that a FilterOr starts a
    /// new group and the collection holds when any group does. FilterNot negates its filter, nested
    /// collections are evaluated the same way, user filters go to the user filter evaluator and any
    /// other filter to EvaluateUnknownFilter, which engines override with their own filters.
    /// </summary>
    public class CFiltersCollectionEvaluator : IFiltersCollectionEvaluator
    {
        protected CMethodsContainer<Filter> m_methods = new CMethodsContainer<Filter>();
        protected bool m_bResult;
        private readonly CUserFilterEvaluator m_userFilterEvaluator;
        private ICollection<Filter> m_firedFilters;

        public CFiltersCollectionEvaluator(IRulesProcessorContext context, CUserFilterEvaluator userFilterEvaluator)
        {
            Context = context;
            m_userFilterEvaluator = userFilterEvaluator;
        }

        protected IRulesProcessorContext Context { get; private set; }

        protected IMessageProperties Message { get; private set; }

        public bool Proceed(FilterCollection filters, IMessageProperties message, CTraceItemConditionCollection trace, ICollection<Filter> firedFilters)
        {
            Message = message;
            m_firedFilters = firedFilters;
            return EvaluateCollection(filters, trace);
        }

        protected virtual bool EvaluateUnknownFilter(Filter filter, CTraceItemConditionCollection trace)
        {
            return false;
        }

        private bool EvaluateCollection(IEnumerable<Filter> filters, CTraceItemConditionCollection trace)
        {
            bool bGroupHolds = true;
            foreach (Filter filter in filters)
            {
                if (filter is FilterOr)
                {
                    if (bGroupHolds)
                    {
                        return true;
                    }
                    bGroupHolds = true;
                }
                else if (bGroupHolds)
                {
                    bGroupHolds = Evaluate(filter, trace);
                }
            }
            return bGroupHolds;
        }

        private bool Evaluate(Filter filter, CTraceItemConditionCollection trace)
        {
            bool bResult;
            if (filter is FilterNot)
            {
                bResult = !Evaluate(((FilterNot)filter).Filter, trace);
            }
            else if (filter is FilterCollection)
            {
                bResult = EvaluateCollection((FilterCollection)filter, trace);
            }
            else if (filter is FilterUser)
            {
                bResult = m_userFilterEvaluator.Proceed((FilterUser)filter, Message, trace);
            }
            else
            {
                bResult = EvaluateUnknownFilter(filter, trace);
            }
            if (bResult && m_firedFilters != null)
            {
                m_firedFilters.Add(filter);
            }
            return bResult;
        }
    }
}
