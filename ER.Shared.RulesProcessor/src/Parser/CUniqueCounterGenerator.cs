using System.Threading;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Makes a number unique within this process from a seed: the seed's low digits with a
    /// running count appended, so two calls never return the same text.
    /// </summary>
    public static class CUniqueCounterGenerator
    {
        private static int s_nCounter;

        public static string Proceed(int nSeed)
        {
            return string.Format("{0:D5}{1}", nSeed % 100000, Interlocked.Increment(ref s_nCounter));
        }
    }
}
