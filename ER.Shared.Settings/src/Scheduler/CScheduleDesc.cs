using System.Runtime.Serialization;

namespace ER.Shared.Settings.Scheduler
{
    /// <summary>
    /// When a rule is in force. A rule's schedule shares the rule's dirty indicator.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CScheduleDesc : Common.IDirtyIndicatorHost
    {
        public Common.CDirtyIndicator DirtyIndicator { get; set; }
    }
}
