using System;

namespace C2Common
{
    /// <summary>
    /// A worker thread that runs one action once and ends.
    /// </summary>
    public class C2WorkerThreadSimple : C2WorkerThreadBase
    {
        private readonly Action m_action;

        public C2WorkerThreadSimple(Action action)
            : base(0)
        {
            m_action = action;
        }

        protected override bool OnThreadLoop()
        {
            m_action();
            return false;
        }
    }
}
