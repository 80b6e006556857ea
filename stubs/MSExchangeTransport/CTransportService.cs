// Stands in for Exchange's transport service MSExchangeTransport: a service that runs under
// mono-service until it is stopped.
using System.ServiceProcess;

namespace MSExchangeTransport
{
    /// <summary>
    /// The transport service; it holds no mail flow, only its running state.
    /// </summary>
    public class CTransportService : ServiceBase
    {
        public CTransportService()
        {
            ServiceName = "MSExchangeTransport";
        }

        static void Main()
        {
            ServiceBase.Run(new CTransportService());
        }
    }
}
