namespace C2Common.Patterns
{
    /// <summary>
    /// A worker thread that on every pass first calls ProcessQueue to handle the commands queued
    /// in m_queue, then OnThreadLoop.
    /// </summary>
    public abstract class CQueuedCommandsProcessingThread<T> : C2WorkerThreadBase
    {
        protected CQueuedCommandsQueueT<T> m_queue;

        protected CQueuedCommandsProcessingThread(CQueuedCommandsQueueT<T> queue, int iSleepTime)
            : base(iSleepTime)
        {
            m_queue = queue;
        }

        /// <summary>
        /// Handles the commands waiting in m_queue (take them with m_queue.GetAllItems()).
        /// </summary>
        protected abstract void ProcessQueue();

        internal override bool RunLoopPass()
        {
            ProcessQueue();
            return OnThreadLoop();
        }
    }
}
