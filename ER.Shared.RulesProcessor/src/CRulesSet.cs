using System.Collections.Generic;
using Common;
using Common.Trace;
using ER.Shared.Settings;

namespace ER.Shared.RulesProcessor
{
    /// <summary>
    /// The rules that apply to a group of a message's recipients, with the trace of finding them.
    /// </summary>
    public class CRulesSet
    {
        public CRulesSet(List<IEmailPerson> recipients, CRulesVector rules, CProcessingTrace trace)
        {
            Recipients = recipients;
            Rules = rules;
            ProcessingTrace = trace;
        }

        public List<IEmailPerson> Recipients { get; private set; }

        public CRulesVector Rules { get; private set; }

        public CProcessingTrace ProcessingTrace { get; private set; }
    }
}
