using SentItemsUpdaterSupport;


namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Container for static objects.
    /// </summary>
    public class GlobalObjects
    {
        /// <summary>
        /// volatile so the unlocked first null check in Instance sees a fully constructed object.
        /// </summary>
        static private volatile GlobalObjects m_instance = null;
        static private object m_syncRoot = new object();

        CEWSConnectionsCache m_ewsConnectionsCache;
        CEmailsQueue m_emailsQueue;
        CEmailQueueProcessingThread m_emailQueueProcessingThread;
        IAgentLogFile m_logFile;
        CStat m_stat;
        CAddressesDataCache m_addressesDataCache;

        /// <summary>
        /// Construction only creates the objects; the processing thread starts only when Create is
        /// called.
        /// </summary>
        private GlobalObjects()
        {
            m_ewsConnectionsCache = new CEWSConnectionsCache();
            m_emailsQueue = new CEmailsQueue();
            m_emailQueueProcessingThread = new CEmailQueueProcessingThread();
            m_logFile = new AgentLogFile();
            // Set straight after creation, before any other object logs.
            m_logFile.SetMaxLogsCount(10);
            m_stat = new CStat();
            m_addressesDataCache = new CAddressesDataCache();
        }

        /// <summary>
        /// Implements the singleton pattern.
        /// </summary>
        public static GlobalObjects Instance
        {
            get
            {
                // Double-checked locking: the lock is taken only while no instance exists, and the
                // second check stops two threads from both constructing.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new GlobalObjects();
                    }
                }

                return m_instance;
            }
        }
        
        /// <summary>
        /// Cache of address data of the processed items.
        /// </summary>
        public CAddressesDataCache CAddressesDataCache
        {
            get
            {
                return m_addressesDataCache;
            }
        }
          
        /// <summary>
        /// Selects Exhange web service based on SMTP address to which the service instance should be connected (impersonation is being utilized).
        /// </summary>
        public CEWSConnectionsCache CEWSConnectionsCache
        {
            get
            {
                return m_ewsConnectionsCache;
            }
        }

        /// <summary>
        /// Thread queue for storing information about received mail
        /// </summary>
        public CEmailsQueue CEmailsQueue
        {
            get
            {
                return m_emailsQueue;
            }
        }

        /// <summary>
        /// Thread for processing e-mails in the Thread queue for storing information (CEmailsQueue)  about received mail
        /// </summary>
        public CEmailQueueProcessingThread CEmailQueueProcessingThread
        {
            get
            {
                return m_emailQueueProcessingThread;
            }
        }

        /// <summary>
        /// Container for the log
        /// </summary>
        public IAgentLogFile LogFile
        {
            get
            {
                return m_logFile;
            }
        }

        public CStat Stat
        {
            get
            {
                return m_stat;
            }
        }
    }
}
