namespace C2Common
{
    /// <summary>
    /// A method taking two arguments and returning nothing (the handler type of command events).
    /// </summary>
    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
}
