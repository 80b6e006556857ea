/*
 * Forwards Complete and Resume from IAgentAsyncContextWrapper to the wrapped Exchange transport
 * AgentAsyncContext.
 */
using ER.Shared.ExchangeServerProvider.Interfaces;
using Microsoft.Exchange.Data.Transport;

namespace ER.Shared.TypeLib
{
    public class AgentAsyncContextWrapper : IAgentAsyncContextWrapper
    {
        private AgentAsyncContext m_asyncAgentContext;

        /// <summary>
        /// The context is stored as given, so null is accepted; Complete and Resume then do nothing
        /// instead of throwing.
        /// </summary>
        public AgentAsyncContextWrapper(AgentAsyncContext asyncAgentContext)
        {
            m_asyncAgentContext = asyncAgentContext;
        }

        public void Complete()
        {
            if(m_asyncAgentContext !=null)
            {
                m_asyncAgentContext.Complete();
            }
        }

        public void Resume()
        {
            if (m_asyncAgentContext != null)
            {
                m_asyncAgentContext.Resume();
            }
        }
    }
}
