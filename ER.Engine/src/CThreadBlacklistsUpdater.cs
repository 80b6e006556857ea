/*
 * Keeps the engine's blacklist settings in step with a cloud storage service, but only while some
 * rule set uses the unsubscribe mechanism or a subscription is still live. Each loop pass checks
 * that the organization info and rules are loaded. When not subscribed, it downloads the settings
 * as a chunk delta against the local copy and then subscribes for callbacks. The service then
 * calls Heartbeat, which keeps the subscription alive, and BlacklistChanged, which triggers
 * another delta download. A subscription whose heartbeat goes stale is dropped, and the next
 * update and subscribe follow in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ER.CloudStorage.Common;

using C2Common;
using C2Common.Patterns;
using C2Common.LogFile;


using Common.Blacklists;
using ER.CloudStorage;
using C2Rsync;

namespace ER.Engine
{
    class CThreadBlacklistsUpdater: C2WorkerThreadBase, ICloudStorageCallback
    {
        /// <summary>
        /// Connection used for the live subscription; it is replaced on every Subscribe and
        /// disposed by Unsubscribe.
        /// </summary>
        CEngineCallerCloudStorage m_caller;
        /// <summary>
        /// Persistent copy of the settings in BlacklistsCache.xml. It is created in OnThreadStart,
        /// so UpdateBlacklists relies on the thread having started first.
        /// </summary>
        CBlacklistsCache m_cache;
        /// <summary>
        /// True from a successful Subscribe call until Unsubscribe runs; it decides whether a pass
        /// checks heartbeats or does a fresh update and subscription.
        /// </summary>
        bool m_bSubscribed;
        global::Common.IAgentLogFile m_log;

        public CThreadBlacklistsUpdater(global::Common.IAgentLogFile log) : base(5000) 
        {
            m_log = log;
        }

        /// <summary>
        /// Heartbeat timeout in milliseconds, taken from the Timeout the service returns on
        /// Subscribe.
        /// </summary>
        private int MaxHeartbeatInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Refreshed on subscribe and on each Heartbeat callback; the loop compares its age with
        /// MaxHeartbeatInterval.
        /// </summary>
        private DateTime LastHeatbeatTime
        {
            get;
            set;
        }

        private DateTime LastBlacklistUpdateTime
        {
            get;
            set;
        }
 

        protected override void OnThreadStart()
        {
            base.OnThreadStart();

            m_cache = new CBlacklistsCache("BlacklistsCache.xml");
        }

        protected override bool OnThreadLoop()
        {
            try
            {
                //make sure organization info is loaded
                
                if (CSingletonT<CEngineState>.Instance.OrganizationInfo == null || string.IsNullOrEmpty(CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid))
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Organization info not loaded. Cannot update blacklists settings.");
                    return true;
                }

                //make sure at least one rule contains unsubscrive mechanism

                
                var allRules = CSingletonT<CEngineState>.Instance.GetAllRules().GetAllItems();

                if (allRules == null)
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("RulesSettings not loaded. Cannnot update blacklist settings.");
                    return true;
                }

                // Finding a single rule set that uses the unsubscribe mechanism is enough, so the
                // scan stops at the first one.
                var bNeedUpdate = false;
                foreach (var rules in allRules)
                {
                    if (CRulesUtils.IsUnsubscribeMechanismUsed(rules.Rules.ToList<ER.Shared.Settings.IRule>()))
                    {
                        bNeedUpdate = true;
                        break;
                    }
                }

                // If no rule needs blacklists and nothing is subscribed, the pass ends. A live
                // subscription is kept, though, until its heartbeat lapses.
                if (!bNeedUpdate)
                {
                    if (!m_bSubscribed)
                    {
                        return true;
                    }
                }

               
                //unsubscribe in case when no heartbeat was received
                if (m_bSubscribed)
                {
                    // Example: with a Timeout of 60000 and the last heartbeat 70 s ago, 70 s > 60
                    // s, so the subscription is dropped and the block below re-downloads and
                    // resubscribes in this same pass.
                    if ((DateTime.Now - LastHeatbeatTime) > TimeSpan.FromMilliseconds(MaxHeartbeatInterval))
                    {
                        Unsubscribe();
                    }
                }


                if (!m_bSubscribed)
                {
                    // The update runs before Subscribe. If it throws, the catch below logs the
                    // error and Subscribe is skipped, so the next pass tries both again.
                    UpdateBlacklists();
                    Subscribe();
                }
                
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Exception occured during blacklist settings updating");
            }

            return true;
        }


        private void Subscribe()
        {
            var clientInfo = new ClientInfo();
            
            clientInfo.OrganizationId = CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid;

            // Set before the call so the staleness check counts from the time of subscription, not
            // from an old heartbeat.
            LastHeatbeatTime = DateTime.Now;
            
            // Passing this as the callback routes the service's Heartbeat and BlacklistChanged
            // calls to this object.
            m_caller = new CEngineCallerCloudStorage(Engine.Properties.Settings.Default.AddressCloudStorage, this);
            SubscriptionInfo subscriptionInfo = m_caller.Service.Subscribe(clientInfo);
            // The flag is set only after Subscribe returns; if the call throws, it stays false and
            // a later pass retries.
            m_bSubscribed = true;
            MaxHeartbeatInterval = subscriptionInfo.Timeout;

            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Heartbeat interval {0}", subscriptionInfo.Timeout));
            
        }

        private void Unsubscribe()
        {
            if (m_caller != null)
            {
                // A failure from the service is only logged; the caller is disposed and the flag
                // is cleared either way.
                try
                {
                    m_caller.Service.Unsubscribe();
                }
                catch (Exception ex)
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Error during client unsubscribing.");
                }
                finally
                {
                    m_caller.Dispose();
                }

            }
            m_bSubscribed = false;
        }

        private void UpdateBlacklists()
        {
            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Blacklist settings updating start");

            CHashCalculator calc = new CHashCalculator();

            //store current blacklist config in temporary file
            CBlacklistsCache tmpCache = new CBlacklistsCache("BlacklistsRsync.xml");
            // The current settings are written to BlacklistsRsync.xml so the server's chunks can
            // be compared against them.
            tmpCache.Store(CSingletonT<CEngineState>.Instance.BlacklistsSettings);
            string strConfPath = tmpCache.GetConfFilePath();

            using (CEngineCallerCloudStorage caller = new CEngineCallerCloudStorage(Engine.Properties.Settings.Default.AddressCloudStorage, this))
            {

                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Downloading checksums");


                CSourceChecksumDescContainer sourceData = caller.Service.DownloadChecksums(CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid);

                // The analyzer matches the server's chunk checksums against the local file to find
                // which chunks already exist locally.
                CTargetFileAnalyzer analyzer = new CTargetFileAnalyzer(calc, sourceData);
                analyzer.Proceed(strConfPath);

                var foundChunk = analyzer.FoundChunks;
                var lsNotFound = new List<long>();

                // Example: with 5 chunks generated and chunks {0,1,3} found locally, lsNotFound
                // becomes {2,4}, and only those two are downloaded.
                for (long i = 0; i < sourceData.NumberOfChunksGenerated; ++i)
                {
                    if (!foundChunk.HasItem(i))
                    {
                        lsNotFound.Add(i);
                    }
                }


                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Downloading chunks: {0}", string.Join(", ", lsNotFound.Select(x => x.ToString()).ToArray())));

                CSourceFileChunkDataContainer sourceChunkData = caller.Service.DownloadChunks(CSingletonT<CEngineState>.Instance.OrganizationInfo.Guid, lsNotFound.ToArray());

                // Rebuilds the file at strConfPath from the chunks found locally plus the
                // downloaded ones, with RSyncTMP as its working name.
                CTargetFileUpdater updater = new CTargetFileUpdater(strConfPath, "RSyncTMP", sourceData.NumberOfChunksGenerated, foundChunk, sourceChunkData);
            
                updater.Proceed();


                //create Blacklists settings from 
                try 
                {
                    // Only a successfully loaded result replaces the engine's settings and the
                    // persistent cache. A load failure is logged and the previous settings stay in
                    // effect.
                    var blSettings = tmpCache.Load();
                    CSingletonT<CEngineState>.Instance.BlacklistsSettings = blSettings;
                    m_cache.Store(CSingletonT<CEngineState>.Instance.BlacklistsSettings);
                }
                catch (Exception ex)
                {
                    CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Error occured during rsync settings load");
                }
            }

            //remove temporary file
            try
            {   
                // An exception from either download escapes the using block, so this delete is
                // skipped in that case.
                System.IO.File.Delete(strConfPath);
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Error occured during rsync file delete");
            }

            LastBlacklistUpdateTime = DateTime.Now;

            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Blacklist settings updating end");

        }
       
        protected override void OnThreadExit()
        {
            base.OnThreadExit();
            // Drops any live subscription when the thread ends.
            this.Unsubscribe();
        }

        #region ICloudStorageCallback

        public void Heartbeat()
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Heartbeat received");
                // The only effect is refreshing the time that the loop checks against
                // MaxHeartbeatInterval.
                LastHeatbeatTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Error occured during hearbeat handling");
            }
        }

        public void BlacklistChanged(BlacklistDesc blacklistDesc)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Blacklist changed: {0}", blacklistDesc.Name));
                // Runs the whole chunk download when notified; exceptions are logged and not
                // thrown back to the caller of this callback.
                UpdateBlacklists();
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Error occured during blacklist changed notif handling");
            }
        }
        #endregion
    }
}
