namespace ER.Engine
{
    /// <summary>
    /// class responsibles for instantiating updater class 
    /// when space that app is running is not Cloud
    /// fake class is used so there must be one factory class instead of many 'if's for
    /// instantiating real or fake class
    /// </summary>
    class CThreadBlacklistsUpdaterFactory
    {
        /// <summary>
        /// Always returns the fake, so the real updater's loop never runs through this factory.
        /// </summary>
        public static CThreadBlacklistsUpdater Create(global::Common.IAgentLogFile log)
        {
            return new CThreadBlacklistsUpdaterFake(log);
        }
    }

    class CThreadBlacklistsUpdaterFake : CThreadBlacklistsUpdater
    {
        public CThreadBlacklistsUpdaterFake(global::Common.IAgentLogFile log) : base(log)
        {

        }

        /// <summary>
        /// Returning false stops the worker after its first pass, and the overridden start and exit
        /// do no cache, subscribe or unsubscribe work.
        /// </summary>
        protected override bool OnThreadLoop()
        {
            return false;
        }

        protected override void OnThreadStart()
        {
          
        }

        protected override void OnThreadExit()
        {
        }
    }
}
