// Stand-in for the maker's EWS proxy (C2EWS): the log the proxy writes to.
namespace C2EWS
{
    /// <summary>
    /// Log the proxy reports its calls to.
    /// </summary>
    public interface IEWSProxyLogFile
    {
        void LogInfo(string strMessage);
    }
}
