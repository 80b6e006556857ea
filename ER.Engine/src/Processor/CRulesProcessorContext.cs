/*
 * Supplies rule processing with the clock, the log, services, directory caches and filter options.
 * The shared parts are taken from CEngineState.Instance on every read. GetTime is virtual, so the
 * tester subclass pins the clock to a fixed value. The test factory hands out a new tester with
 * that same fixed time on each Create.
 */
using System;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Filters;
using ER.Shared.RulesProcessor.Cache;
using ER.CloudStorage.Common;
using ER.Shared.Settings;
using Settings.Advanced;
using C2Common.LogFile;
using C2Common;
using C2Common.Patterns;
using Common;

namespace ER.Engine.Processor
{
    public class CRulesProcessorContext : IRulesProcessorContext
    {
        private CUserFilterOptions m_userFilterOptions;
        private COrganizationContext m_organizationContext;

        public CRulesProcessorContext()
        {
            m_userFilterOptions = new CUserFilterOptions();
            // Both constructor arguments are null, and nothing in this class fills them in later.
            m_organizationContext = new COrganizationContext(null, null);

            // Deep directory searches are switched on for both recipients and senders in every
            // context built here.
            m_userFilterOptions.DeepRecipientAdSearch = true;
            m_userFilterOptions.DeepSenderAdSearch = true;
        }

        public virtual DateTime GetTime()
        {
            return C2DateTime.Now;
        }

        public IAgentLogFile AgentLogFile
        {
            get { return CEngineState.Instance.LogFile; }
        }

        public IDemoMarkers DemoMarkers
        {
            // Each read returns a fresh CDemoMarkers instance.
            get { return new CDemoMarkers(); }
        }

        public bool HexHtmlEntities
        {
            // HexHtmlEntities is fixed at true for every context.
            get { return true; }
        }

        public IServicesContainer Services
        {
            get { return CEngineState.Instance.ServicesContainer; }
        }

        public CUserFilterOptions UserFilterOptions
        {
            get { return m_userFilterOptions; }
        }

        public IAdGroupsCache GroupsCache
        {
            get { return CEngineState.Instance.CacheGroups; }
        }

        public IAdUsersCache UsersCache
        {
            get { return CEngineState.Instance.CacheUsers; }
        }

        public COrganizationContext OrganizationContext
        {
            get { return m_organizationContext; }
        }
    }
}

namespace ER.Engine
{
    /// <summary>
    /// Every GetTime call returns the time given to the constructor, so time-based rule checks all
    /// see one fixed moment.
    /// </summary>
    class RulesProcessorContextTester : Processor.CRulesProcessorContext
    {
        private DateTime m_time;

        public RulesProcessorContextTester(DateTime time)
        {
            m_time = time;
        }

        public override DateTime GetTime()
        {
            return m_time;
        }
    }

    class RulesProcessorContextTestFactory : IRulesProcessorContextFactory
    {
        private DateTime m_time;

        public RulesProcessorContextTestFactory(DateTime time)
        {
            m_time = time;
        }

        public Processor.CRulesProcessorContext Create()
        {
            return new RulesProcessorContextTester(m_time);
        }
    }
}
