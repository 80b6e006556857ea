/*
 * Runs as a worker thread that fills CEngineState.OrganizationInfo, which the blacklist updater
 * needs before it can do anything. A GUID from the network configuration takes priority and is
 * used on its own; otherwise an OrganizationInfoLoader produces the info. The loop returns true
 * while nothing usable has been obtained and false once OrganizationInfo has been set.
 */
using System;

using C2Common;
using C2Common.Patterns;

using ER.Configuration;

using Common.AD;

namespace ER.Engine
{
    class CThreadOrganizationInfoLoader : C2WorkerThreadBase
    {
        global::Common.IAgentLogFile m_log;
        public CThreadOrganizationInfoLoader(global::Common.IAgentLogFile log)
            : base(5000)
        {
            m_log = log;
        }

        /// <summary>
        /// Load organization info if empty
        /// </summary>
        protected override bool OnThreadLoop()
        {
         
            global::Engine.Common.OrganizationInfo info = null;
            
            try
            {
                var networkConfig = CNetworkConfigLoader.Load();
                if (!string.IsNullOrEmpty(networkConfig.OrganizationGuid))
                {
                    // Only the GUID is filled in on this path; the other OrganizationInfo members
                    // keep their defaults.
                    CSingletonT<CEngineState>.Instance.OrganizationInfo = new global::Engine.Common.OrganizationInfo();
                    CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid = networkConfig.OrganizationGuid;
                    return false;
                }

                global::Engine.Common.OrganizationInfoLoader loader = new global::Engine.Common.OrganizationInfoLoader(m_log);
                
                info = loader.Proceed();

            }
            catch (Exception ex)
            {
                m_log.LogException(ex, "Error occured during OrganizationInfo loading");
                //looking for OU, searching in AD might take variable amount of time, the thread might not continue
                //till it is loaded
                return true;
            }
            
            // A result without a GUID counts as not loaded, matching the check the blacklist
            // updater applies.
            if (info == null || string.IsNullOrEmpty(info.Guid))
            {
                m_log.LogInfoMessage("OrganizationInfo not loaded");
                return true;
            }

            CSingletonT<CEngineState>.Instance.OrganizationInfo = info;

            m_log.LogInfoMessage(string.Format("Organization ID loaded {0}", info.Guid));


           return false;
        }
    }
}
