using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using C2Common.LogFile;

namespace Common.Trace
{
    /// <summary>
    /// What processing a message did: per rule, the conditions evaluated and the actions run. It
    /// travels back to the caller in the processing response.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CProcessingTrace
    {
        [DataMember]
        private List<CTraceItemRule> m_rules = new List<CTraceItemRule>();

        public CProcessingTrace()
        {
        }

        /// <summary>
        /// The log and the flag say whether the caller asked for the trace; the trace is kept either way.
        /// </summary>
        public CProcessingTrace(IC2LogFile log, bool bGenerateProcessingTrace)
        {
        }

        public IEnumerable<CTraceItemRule> Rules
        {
            get { return m_rules; }
        }

        public void ClearTraceList()
        {
            m_rules.Clear();
        }

        public CTraceItemRule FindRuleTrace(string strRuleId)
        {
            return m_rules.FirstOrDefault(rule => rule.ID == strRuleId);
        }

        public CTraceItemRule AddRule(string strName, string strId, bool bActive)
        {
            CTraceItemRule rule = new CTraceItemRule { Name = strName, ID = strId, Active = bActive };
            m_rules.Add(rule);
            return rule;
        }
    }

    /// <summary>
    /// The trace of one rule: its conditions, exceptions and actions.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CTraceItemRule
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public CTraceItemConditionCollection Conditions { get; set; } = new CTraceItemConditionCollection();

        [DataMember]
        public CTraceItemConditionCollection Exceptions { get; set; } = new CTraceItemConditionCollection();

        [DataMember]
        public CTraceItemActionCollection Actions { get; set; } = new CTraceItemActionCollection();
    }
}
