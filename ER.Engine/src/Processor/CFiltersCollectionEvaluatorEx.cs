/*
 * Evaluates the message-level rule filters that the base evaluator leaves to this class,
 * dispatching each filter by its concrete type. The constructor registers one Proceed overload per
 * filter type in m_methods. EvaluateUnknownFilter stores the caller's trace collection, invokes
 * the dispatcher, and returns whatever the chosen overload left in m_bResult. m_trace and
 * m_bResult carry data into the overload and back out, so both are set and read within the same
 * call. Each overload adds a trace condition, computes its result and reports it on that
 * condition, and keyword matches may also queue a removal action.
 */
using System;
using System.Xml.Serialization;
//
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Filters;
using ER.Shared.Settings.Filters;
using Common.Trace;
using Common;
using System.Linq;
using ER.Shared.Text;

using System.Text.RegularExpressions;


using ER.Engine.Processor.Text;
using ER.Engine.Processor.Preprocessor;
using ER.Engine.Processor.Services;
using Settings.Filters;
using C2Common.Multimethods;
using ER.Engine.MessageModel;

namespace ER.Engine.Processor
{
    /// <summary>
    /// Processes message filters (Message type, Message direction, Sensitive content...).
    /// There are message filters that have not to do with a message being a real message but are an option; e.g. 'To be processed Internal messages').  
    /// Those are processed in the CUserFilterEvaluator user filter evaluator object.
    /// </summary>
    internal class CFiltersCollectionEvaluatorEx : CFiltersCollectionEvaluator
    {
        /// <summary>
        /// The base class receives a CUserFilterEvaluatorEx built on the same context. The
        /// preprocessor container may be null, which only disables keyword removal.
        /// </summary>
        public CFiltersCollectionEvaluatorEx(IRulesProcessorContext context, CPreprocessorActionsContainer preprocessorActions)
            : base(context, new CUserFilterEvaluatorEx(context))
        {
            m_preprocessorActions = preprocessorActions;
            m_methods.Add(new CMethodPtr<FilterMessageDirection, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterMessageType, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterFindKeyword, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterFindContent, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterAttachments, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterSubjectEquals, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterSubjectRegex, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterDiagnostic, Filter>(Proceed));
            m_methods.Add(new CMethodPtr<FilterSecureMessageType, Filter>(Proceed));
        }

        protected override bool EvaluateUnknownFilter(Filter filter, CTraceItemConditionCollection trace)
        {
            C2Common.Ensure.ParamNotNull(trace, "trace");

            // This must be assigned before dispatch, because every overload adds its condition to
            // m_trace.
            m_trace = trace;

            m_methods.Invoke(filter);

            return m_bResult;
        }

        /// <summary>
        /// Classifies direction by whether CUserAddressClassifier treats the sender and all
        /// recipients as internal. Incoming needs an external sender and only internal recipients,
        /// and Outgoing needs an internal sender and at least one external recipient. Internal
        /// needs an internal sender and only internal recipients. Example: an internal sender with
        /// one internal and one external recipient gives Outgoing true and Internal false.
        /// </summary>
        private void Proceed(FilterMessageDirection filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Message direction", "is", filter.Value.ToString());
            m_trace.Add(thisCondition);
			var addressClassifier = new CUserAddressClassifier();
            var senderAddress = this.Message.Sender.Address;
            bool bEvalAddsSender = addressClassifier.IsAddressInternal(senderAddress, Context.UserFilterOptions, Context.AgentLogFile, Context.UsersCache);

            // Starts as true, so a message with no recipients counts as having only internal
            // recipients.
            bool bEvalAddressOppositeRecipients = true;
            foreach (var recipient in this.Message.Recipients)
            {
                if (!addressClassifier.IsAddressInternal(recipient.Address, Context.UserFilterOptions, Context.AgentLogFile, Context.UsersCache))
                {
                    thisCondition.LogInfoMessageV("Recipient {0} not found in AD. Message is outgoing one.", recipient.Address.ToString());
                    bEvalAddressOppositeRecipients = false;
                    // The first external recipient settles the answer, so later recipients are
                    // neither checked nor logged.
                    break;
                }
            }

            // The result is reset so that a value from an earlier filter cannot carry into this
            // one.
            m_bResult = false;

            if (filter.Value == EnumMessageDirection.Incoming && !bEvalAddsSender && bEvalAddressOppositeRecipients != false)
            {
                m_bResult = true;
            }
            else if (filter.Value == EnumMessageDirection.Outgoing && bEvalAddsSender != false && !bEvalAddressOppositeRecipients)
            {
                m_bResult = true;
            }
            else if (filter.Value == EnumMessageDirection.Internal)
            {
                if (bEvalAddsSender)
                {
                    if (bEvalAddressOppositeRecipients)
                    {
                        m_bResult = true;
                    }
                }
            }

            thisCondition.ReportResult(m_bResult);
        }

        /// <summary>
        /// Types are compared as bit flags. The filter matches when it shares at least one set bit
        /// with the message's type, so a filter listing several types matches a message of any of
        /// them.
        /// </summary>
        private void Proceed(FilterMessageType filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Message type", "is", filter.MessageType.ToString());
            m_trace.Add(thisCondition);

            m_bResult = !((filter.MessageType & Message.MessageType) == EnumMessageType.None);

            thisCondition.ReportResult(m_bResult);
        }

        /// <summary>
        /// Both sides are trimmed and lower-cased before comparing, so " Hello " equals "hello".
        /// </summary>
        private void Proceed(FilterSubjectEquals filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Subject", "is", filter.Phrase);
            m_trace.Add(thisCondition);

            m_bResult = Message.Subject.Trim().ToLower() == filter.Phrase.Trim().ToLower();

            thisCondition.ReportResult(m_bResult);
        }

        private void Proceed(FilterSubjectRegex filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Subject", "matches pattern", filter.Pattern);
            m_trace.Add(thisCondition);
            string subject = Message.Subject;

            // Matching ignores letter case; the pattern itself is left as written so escapes such
            // as \S or \W keep their meaning.
            Match match = System.Text.RegularExpressions.Regex.Match(subject.Trim().ToLower(), filter.Pattern.Trim(), RegexOptions.IgnoreCase);
            // The subject is also trimmed and lower-cased. A match anywhere in it counts, because
            // the pattern is not anchored here.
            m_bResult = match.Success;

            thisCondition.ReportResult(m_bResult);
        }

        /// <summary>
        /// Attachment checks need the concrete CMessage. Any other IMessageProperties
        /// implementation ends in an ArgumentException, thrown after the trace condition was
        /// already added.
        /// </summary>
        private void Proceed(FilterAttachments condition)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Attachments", "collection", "");
            m_trace.Add(thisCondition);

            CMessage typedMessage = Message as CMessage;
            if (typedMessage == null)
            {
                throw new ArgumentException(string.Format("Wrong message type in conditions exector. CMessage was expected but {0} received.", Message.GetType()));
            }

            CFilterAttachmentEvaluator evaluator = new CFilterAttachmentEvaluator(Context);
            m_bResult = evaluator.Proceed(condition, typedMessage);
            thisCondition.ReportResult(m_bResult);
        }

        /// <summary>
        /// The keyword values are copied into an array only for the trace entry. The matching
        /// itself is done by CTextClassifierKeyword on the filter.
        /// </summary>
        private void Proceed(FilterFindKeyword filter)
        {
            DateTime start = DateTime.Now;

            string[] keywordStrings = new string[filter.Keywords.Count()];
            for (int iKeyword = 0; iKeyword < filter.Keywords.Count(); ++iKeyword)
            {
                keywordStrings[iKeyword] = filter.Keywords[iKeyword].Value;
            }

            CTraceItemCondition thisCondition = new CTraceItemCondition("Message", "contains", "keyword: ", keywordStrings);
            m_trace.Add(thisCondition);

            CTextClassifierKeyword keywordClassifier = new CTextClassifierKeyword(filter);
            m_bResult = keywordClassifier.Proceed(Message, Context.AgentLogFile);

            thisCondition.ReportResult(m_bResult);

            /// Remove keywords from the message if option 'Remove it from the message' is checked.
            if (m_bResult)
            {
                // Removal is queued only on a match, only when some keyword asks for it, and only
                // if a container was supplied. Each queued action gets a fresh GUID string as its
                // identifier.
                if (filter.Keywords.Any(x => x.RemoveFromMessage) && m_preprocessorActions != null)
                {
                    CPreprocessorActionRemoveKeyword remover = new CPreprocessorActionRemoveKeyword(filter, Guid.NewGuid().ToString());
                    m_preprocessorActions.AddIfNotExists(remover);
                }
            }

            // The elapsed time covers classification and removal setup, and it is logged whether
            // or not the keyword matched.
            TimeSpan tsPassed = DateTime.Now - start;
            Context.AgentLogFile.LogInfoMessage(string.Format("FilterFindKeyword evaluated in {0} ms.", tsPassed.TotalMilliseconds));
        }

        private void Proceed(FilterFindContent filter)
        {
            DateTime start = DateTime.Now;

            CTraceItemCondition thisCondition = new CTraceItemCondition("Message", "contains", "sensitive content");
            m_trace.Add(thisCondition);

            /// Text classifier will internally check if message type is FilterMailBodies and body type is CBody;
            CServiceTextClassifierSensitiveContent textClassifier = Context.Services.GetService<CServiceTextClassifierSensitiveContent>();
            m_bResult = textClassifier.Proceed(Context.AgentLogFile, filter, Message);

            // Both branches log the active category names, so the log shows what was searched for
            // either way.
            if (m_bResult)
            {
                Context.AgentLogFile.LogInfoMessage(string.Format("Content belonging to one of categories '{0}' found in the message.", filter.Categories.ActiveCategoriesNames));
            }
            else
            {
                Context.AgentLogFile.LogInfoMessage(string.Format("Content belonging to one of categories '{0}' not found in the message.", filter.Categories.ActiveCategoriesNames));
            }

            thisCondition.ReportResult(m_bResult);

            TimeSpan tsPassed = DateTime.Now - start;
            Context.AgentLogFile.LogInfoMessage(string.Format("FilterFindContent evaluated in {0} ms.", tsPassed.TotalMilliseconds));
        }

        /// <summary>
        /// Returns the filter's own fixed value, which lets a rule force this condition to true or
        /// false.
        /// </summary>
        private void Proceed(FilterDiagnostic filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition(filter.FieldType.ToString(), "diagnostic assignment", filter.Value ? "true" : "false");
            m_trace.Add(thisCondition);

            m_bResult = filter.Value;

            thisCondition.ReportResult(m_bResult);
        }

        private void Proceed(FilterSecureMessageType filter)
        {
            CTraceItemCondition thisCondition = new CTraceItemCondition("Secure message type", "is", filter.Type.ToString());
            m_trace.Add(thisCondition);

            // Uses the same overlapping-bits test as the message type filter, applied to the
            // filter's Type flags.
            m_bResult = !((filter.Type & Message.MessageType) == EnumMessageType.None);

            thisCondition.ReportResult(m_bResult);
        }

        /// <summary>
        /// Maps a filter's runtime type to the matching Proceed overload registered in the
        /// constructor.
        /// </summary>
        private CMethodsContainer<Filter> m_methods = new CMethodsContainer<Filter>();
        private CPreprocessorActionsContainer m_preprocessorActions;
        /// <summary>
        /// Written by each overload and returned by EvaluateUnknownFilter.
        /// </summary>
        private bool m_bResult;
        private CTraceItemConditionCollection m_trace;
    }
}
