// Stands in for Exchange's AgentAsyncContext (Microsoft.Exchange.Data.Transport), which can't be had
// outside Exchange: the handle of an agent step that goes on on another thread.
using System.Security.Principal;
using System.Threading;

namespace Microsoft.Exchange.Data.Transport
{
    /// <summary>
    /// Made when an agent step turns asynchronous: Resume gives the calling thread the agent's
    /// principal back, Complete lets the waiting transport go on with the mail.
    /// </summary>
    public class AgentAsyncContext
    {
        private readonly IPrincipal m_principal = Thread.CurrentPrincipal;
        private readonly ManualResetEvent m_completed = new ManualResetEvent(false);

        public void Resume()
        {
            Thread.CurrentPrincipal = m_principal;
        }

        public void Complete()
        {
            m_completed.Set();
        }

        /// <summary>
        /// What the transport does meanwhile: waits for Complete; false when the time ran out.
        /// </summary>
        public bool WaitForCompletion(int nMilliseconds)
        {
            return m_completed.WaitOne(nMilliseconds);
        }
    }
}
