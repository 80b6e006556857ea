// Stands in for Exchange's QueuedMessageEventSource (Microsoft.Exchange.Data.Transport.Routing), which
// can't be had outside Exchange: the source of a routing agent's event.
namespace Microsoft.Exchange.Data.Transport.Routing
{
    /// <summary>
    /// The event source handed to a routing agent; the agent libraries only pass it on.
    /// </summary>
    public class QueuedMessageEventSource
    {
    }
}
