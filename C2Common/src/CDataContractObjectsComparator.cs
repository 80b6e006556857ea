namespace C2Common
{
    /// <summary>
    /// Two data-contract objects are equal when they serialize to the same XML.
    /// </summary>
    public static class CDataContractObjectsComparator<T>
    {
        public static bool CompareObjects(T first, T second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null;
            }
            return CSerializerString<T>.SerializeWcf(first) == CSerializerString<T>.SerializeWcf(second);
        }
    }
}
