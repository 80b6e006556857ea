namespace C2Common
{
    /// <summary>
    /// Days of a schedule, sent over WCF as a known type. No caller in the tree names a member,
    /// so none is declared.
    /// </summary>
    public enum EnumDays
    {
    }
}
