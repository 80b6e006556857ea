namespace C2Common.LogFile
{
    /// <summary>
    /// The product's log file, third version: what ER.CloudStorage.Common's Application Insights log implements. It
    /// declares nothing of its own, since no caller uses more than IC2LogFile2 through it.
    /// </summary>
    public interface IC2LogFile3 : IC2LogFile2
    {
    }
}
