/*
 * Inclusive time range within which a rule applies. Setting either end marks the dirty indicator,
 * which a rule may replace with its own.
 */
using System;
using System.Runtime.Serialization;

namespace ER.Shared.Settings
{
    /// <summary>
    /// A period, from one point in time to another inclusive, during which a rule applies.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CRuleDateRange : Common.IDirtyIndicatorHost
    {
        /// <summary>
        /// This is null after DataContract deserialization because initializers don't run;
        /// MarkDirty allows for that.
        /// </summary>
        [NonSerialized]
        Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        [DataMember]
        private DateTime m_from;

        [DataMember]
        private DateTime m_to;

        public CRuleDateRange(DateTime from, DateTime to)
        {
            m_from = from;
            m_to = to;
        }

        public DateTime From
        {
            get { return m_from; }
            set { m_from = value; MarkDirty(); }
        }

        public DateTime To
        {
            get { return m_to; }
            set { m_to = value; MarkDirty(); }
        }

        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value; }
        }

        public bool ContainsTimePoint(DateTime dateTime)
        {
            // Both ends are inclusive: with From at 09:00 and To at 17:00 on the same day, 17:00
            // matches but 17:01 does not. If From is later than To, nothing matches.
            return m_from <= dateTime && dateTime <= m_to;
        }

        public override string ToString()
        {
            // Both ends use the current culture's short date and time format.
            return m_from.ToString("g") + " - " + m_to.ToString("g");
        }

        private void MarkDirty()
        {
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
        }
    }
}
