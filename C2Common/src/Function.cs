namespace C2Common
{
    /// <summary>
    /// A function of one argument.
    /// </summary>
    public delegate R Function<T, R>(T arg);
}
