namespace C2Common
{
    /// <summary>
    /// Deep copies a data-contract object by writing it out and reading it back.
    /// </summary>
    public static class CObjectCloner<T>
    {
        public static T ProceedWcf(T obj)
        {
            if (obj == null)
            {
                return obj;
            }
            return CSerializerString<T>.DeserializeSafeWcf(CSerializerString<T>.SerializeWcf(obj));
        }
    }
}
