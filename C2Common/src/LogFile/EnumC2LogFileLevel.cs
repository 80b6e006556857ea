namespace C2Common.LogFile
{
    /// <summary>
    /// How much a log file writes: a message is written when its level is at most the file's level.
    /// </summary>
    public enum EnumC2LogFileLevel
    {
        Min = 0,
        Normal = 1,
        Detailed = 2,
        HighDetails = 3,
        Verbose = 4,
        eDebug = 5,
        All = 6
    }
}
