/*
 * Data-contract agent settings holding a limit on the log count and a timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace Settings.Agent
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class TransportAgentSettings
    { 
        int m_iMaxLogsCount = 20;
    
        /// <summary>
        /// Values below 1 are mapped to 20 by both the setter and the getter, so setting 0 or -5
        /// reads back as 20 while setting 7 reads back as 7.
        /// </summary>
        [DataMember]
        public int MaxLogsCount 
        {
            get
            {
                if (m_iMaxLogsCount < 1)
                    return 20;
                return m_iMaxLogsCount;
            }
            set
            {
                if (value < 1)
                    m_iMaxLogsCount = 20;                        
                else
                    m_iMaxLogsCount = value;
            }
        }


        /// <summary>
        /// Starts at DateTime's default value, not at the current time.
        /// </summary>
        DateTime m_timeStamp = new DateTime();
        [DataMember]
        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }
    }
}
