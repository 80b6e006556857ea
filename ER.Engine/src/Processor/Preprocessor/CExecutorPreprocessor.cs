/*
 * Runs preprocessor actions on a message and records their effects in the WCF response. Actions
 * are dispatched by runtime type through a CMethodsContainer, and the only handler registered is
 * for CPreprocessorActionRemoveKeyword. The public Proceed stores the message and response in
 * fields before dispatch, because the handler receives only the action.
 */
using C2Common.Multimethods;
using ER.Engine.Common;
using ER.Engine.MessageModel;
using ER.Engine.Processor.Notifs;
using ER.Engine.Processor.Text;
using ER.Shared.RulesProcessor;
using System;

namespace ER.Engine.Processor.Preprocessor
{
    internal class CExecutorPreprocessor
    {
        private IRulesProcessorContext m_context;
        private CMessage m_message;
        private MailProcessingResponse m_response;

        private CMethodsContainer<IPreprocessorAction> m_methods = new CMethodsContainer<IPreprocessorAction>();

        public CExecutorPreprocessor( IRulesProcessorContext context)
        {
            m_context = context;
            // Maps the CPreprocessorActionRemoveKeyword type to the private overload below; any
            // other action type needs its own registration here.
            m_methods.Add(new CMethodPtr<CPreprocessorActionRemoveKeyword, IPreprocessorAction>(Proceed));
        }

        public void Proceed(IPreprocessorAction action, CMessage message, MailProcessingResponse response)
        {
            m_message = message;
            m_response = response;

            m_methods.Invoke(action);
        }

        /// <summary>
        /// Throws when the public Proceed has not supplied a message or response. Each subject or
        /// body change from the keyword remover first removes any earlier set-subject or set-body
        /// action, then adds a new one. The response therefore carries only the latest change of
        /// each kind.
        /// </summary>
        private void Proceed(CPreprocessorActionRemoveKeyword action)
        {
            if (m_message == null)
            {
                throw new ArgumentException("Message object not set.");
            }
            if (m_response == null)
            {
                throw new ArgumentException("WCF response object not set.");
            }

            var keywordRemover = new CTextRemoverKeyword(action);
            keywordRemover.EventSubjectChanged += (subject) =>
            {
                m_response.Actions.RemoveAll(x => x is MailActionSetSubject);
                m_response.Actions.Add(new MailActionSetSubject(subject));
            };
            keywordRemover.EventBodyChanged += (body) =>
            {
                m_response.Actions.RemoveAll(x => x is MailActionSetBody);
                m_response.Actions.Add(new MailActionSetBody(new EmailBody(body.Payload, body.Format, body.EncodingFormat)));
            };
                
            keywordRemover.Proceed(m_message, m_context.AgentLogFile);
        }
    }
}
