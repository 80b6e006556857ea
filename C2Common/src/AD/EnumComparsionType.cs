namespace C2Common.AD
{
    /// <summary>
    /// How a directory property value is compared with the value a criterion holds.
    /// </summary>
    public enum EnumComparsionType
    {
        Equals,
        Contains,
        GreaterThan,
        NotLessThan
    }
}
