using System;
using System.Collections.Generic;

namespace C2Common.Extensions
{
    /// <summary>
    /// Cuts a sequence into consecutive parts of a given size (the last may be shorter).
    /// </summary>
    public static class CPartitionExtensions
    {
        public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> items, int iSize)
        {
            if (iSize <= 0)
            {
                throw new ArgumentOutOfRangeException("iSize");
            }

            var part = new List<T>(iSize);
            foreach (T item in items)
            {
                part.Add(item);
                if (part.Count == iSize)
                {
                    yield return part;
                    part = new List<T>(iSize);
                }
            }

            if (part.Count > 0)
            {
                yield return part;
            }
        }
    }
}
