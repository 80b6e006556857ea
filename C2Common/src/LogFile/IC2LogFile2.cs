namespace C2Common.LogFile
{
    /// <summary>
    /// The product's log file, second version: declares its own LogLevel so implementers can
    /// implement it for this interface.
    /// </summary>
    public interface IC2LogFile2 : IC2LogFile
    {
        new EnumC2LogFileLevel LogLevel { get; }
    }
}
