namespace SentItemsUpdaterSupport
{
    /// <summary>
    /// Exchange server versions the service tells apart.
    /// </summary>
    public enum EnumExchangeVersion
    {
        Exchange2007RTM,
        Exchange2007SP1
    }
}
