using C2Common.Patterns;

namespace SentItemsUpdaterSupport
{
    /// <summary>
    /// Version of the Exchange server the service works with. No Exchange server is installed here:
    /// the EWS it talks to (the C2EWS stand-in) serves the 2007 SP1 schema.
    /// </summary>
    public class CExchangeVersion : CSingletonT<CExchangeVersion>
    {
        public CExchangeVersion()
        {
            Version = EnumExchangeVersion.Exchange2007SP1;
        }

        public EnumExchangeVersion Version { get; private set; }
    }
}
