// Stand-in for the maker's EWS proxy (C2EWS): the schema versions its callers ask for.
namespace C2EWS
{
    /// <summary>
    /// EWS schema version a proxy talks; the stand-in store answers the same for both.
    /// </summary>
    public enum ExchangeVersion
    {
        Exchange2007RTM,
        Exchange2007SP1
    }
}
