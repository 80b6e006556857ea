/*
 * Builds the EWS URL cache and the sent-items updater, always choosing the 2013 implementations,
 * so callers see only the interface and base type.
 */
using Common;
using ER.Ews.Common;
using ER.Ews.EX2013;


namespace ER.Ews.Factory
{
    public class EwsFactory
    {
        public IEwsUrlCache CreateEwsUrlCache(IAgentLogFile logFile, bool bHybridAutodiscoverEnableScpLookup)
        {
            // A cache made here fits the ewsUrlCache argument of CreateUpdater.
            return new EwsUrlCache2013(logFile, bHybridAutodiscoverEnableScpLookup);
        }
        public SentItemsUpdaterBase CreateUpdater(IAgentLogFile log, ISentItemsUpdaterConfig config,
                        IEwsUrlCache ewsUrlCache, AddressesDataCache addressCache,
                        Stat stats, SearchStrategy[] searchStrategiesOrder)
        {
            // All arguments are forwarded in their given order.
            return new SentItemsUpdater2013(log, config, ewsUrlCache, addressCache, stats, searchStrategiesOrder);
            
        }
    }
}
