/*
 * Enum of three message directions, numbered 0, 1 and 2 by default.
 */
namespace Settings.Filters
{
    public enum EnumMessageDirection
    {
        Internal,
        Incoming,
        Outgoing
    }
}
