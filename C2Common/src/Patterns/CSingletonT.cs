using System;
using System.Threading;

namespace C2Common.Patterns
{
    /// <summary>
    /// One process-wide instance of T, created with T's parameterless constructor on the first
    /// read of Instance; creation is thread-safe and runs once. T may derive from this class.
    /// </summary>
    public class CSingletonT<T> where T : class, new()
    {
        private static readonly Lazy<T> m_instance = new Lazy<T>(() => new T(), LazyThreadSafetyMode.ExecutionAndPublication);

        protected CSingletonT()
        {
        }

        public static T Instance
        {
            get { return m_instance.Value; }
        }
    }
}
