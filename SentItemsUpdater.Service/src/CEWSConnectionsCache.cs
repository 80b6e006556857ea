/*
 * Keeps one impersonating EWS proxy per SMTP address and creates it on first request. Lookup and
 * creation both run under a lock on the dictionary, so concurrent first requests for the same
 * address build only one proxy, and other lookups wait while one is being initialized. The
 * Exchange version comes from the support library's detected version: RTM maps to Exchange2007RTM
 * and anything else to Exchange2007SP1.
 */
using System;
using System.Collections.Generic;
using C2EWS;

namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Helper class for selecting Exhange web service proxy based on SMTP address to which the service instance should be connected (impersonation is being utilized).
    /// </summary>
    public class CEWSConnectionsCache
    {
        Dictionary<string, C2EWSProxy> connections;

        public CEWSConnectionsCache()
        {
            connections = new Dictionary<string, C2EWSProxy>();
        }

        public C2EWSProxy FindConnection(string smtpAddress)
        {
            C2EWSProxy service = null;

            lock (connections)
            {
                if (connections.ContainsKey(smtpAddress) == true)
                {
                    service = connections[smtpAddress];
                }
                else
                {
                    // A null proxy is not cached and leads to the exception below, so the next
                    // call for that address tries creation again.
                    service = GetService(smtpAddress);
                    if(service != null)
                        connections.Add(smtpAddress, service);
                }
            }

            if (service == null)
                throw new Exception(String.Format("No connection with EWS : smtpAdress {0}", smtpAddress));

            return service;
        }
        private C2EWSProxy GetService(string smtpAdress)
        {
            C2EWS.IEWSProxyLogFile log = GlobalObjects.Instance.LogFile as C2EWS.IEWSProxyLogFile;
            C2EWS.ExchangeVersion version = (SentItemsUpdaterSupport.CExchangeVersion.Instance.Version == SentItemsUpdaterSupport.EnumExchangeVersion.Exchange2007RTM) ? ExchangeVersion.Exchange2007RTM : ExchangeVersion.Exchange2007SP1;
            C2EWSProxy service = new C2EWSProxy(version, log);
            service.ImpersonateAs = smtpAdress;
            service.Initialize(smtpAdress);
            return service;
        }
    }
}
