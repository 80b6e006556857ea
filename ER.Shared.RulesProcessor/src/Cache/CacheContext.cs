using C2Common.LogFile;

namespace ER.Shared.RulesProcessor.Cache
{
    /// <summary>
    /// What the directory caches need to know: the domains to search besides this machine's.
    /// </summary>
    public interface ICacheConfig
    {
        string[] AdditionalDomains { get; }
    }

    /// <summary>
    /// Searches only this machine's domain.
    /// </summary>
    public class CacheConfigDefault : ICacheConfig
    {
        public string[] AdditionalDomains
        {
            get { return new string[0]; }
        }
    }

    /// <summary>
    /// The log and configuration the directory caches share.
    /// </summary>
    public class CacheContext
    {
        public CacheContext(IC2LogFile2 log, ICacheConfig config)
        {
            Log = log;
            Config = config;
        }

        public IC2LogFile2 Log { get; private set; }

        public ICacheConfig Config { get; private set; }
    }
}
