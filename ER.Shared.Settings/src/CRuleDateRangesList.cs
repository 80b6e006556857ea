/*
 * Keeps a list of date ranges with an active flag, tells whether any range contains a given time,
 * and reports changes through a shared dirty indicator. Add hands the list's indicator to each
 * range it takes in, and the DirtyIndicator setter pushes a new one to all ranges held, so the
 * list and its ranges set the same flag.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using ER.Shared.Settings;

namespace ER.Shared.Settings
{
    [Serializable]
    public class CRuleDateRangesList : Common.IDirtyIndicatorHost, IEnumerable<CRuleDateRange>
    {
        private List<CRuleDateRange> m_data = new List<CRuleDateRange>();

        /// <summary>
        /// NonSerialized, so after binary deserialization this field is null (field initializers do
        /// not run) until DirtyIndicator is set again. This is why every setter below tests it for
        /// null.
        /// </summary>
        [NonSerialized]
        Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        public bool Active
        {
            get
            {
                return m_bIsActive;
            }
            // Marks the list dirty even when the new value equals the old one.
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }
                m_bIsActive = value;
            }
        }

        /// <summary>
        /// True if at least one range contains the time; an empty list gives false.
        /// </summary>
        public bool ContainsTimePoint(DateTime dateTime)
        {
            foreach (CRuleDateRange desc in m_data)
            {
                if (desc.ContainsTimePoint(dateTime))
                {
                    return true;
                }
            }
            return false;
        }

        public void Add(CRuleDateRange desc)
        {
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            desc.DirtyIndicator = m_dirtyIndicator;
            m_data.Add(desc);
        }

        /// <summary>
        /// Marks dirty whether or not desc was in the list.
        /// </summary>
        public void Remove(CRuleDateRange desc)
        {
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            m_data.Remove(desc);
        }

        public int Count
        {
            get  { return m_data.Count; }
        }

        /// <summary>
        /// Shallow copy: the clone shares the same range objects but gets its own new indicator.
        /// Because the ranges are copied straight into m_data instead of going through Add, they
        /// keep pointing at this list's indicator.
        /// </summary>
        public CRuleDateRangesList Clone()
        {
            CRuleDateRangesList cloned = new CRuleDateRangesList();
            cloned.m_data.AddRange(this);
            cloned.m_bIsActive = m_bIsActive;
            return cloned;
        }

        bool m_bIsActive = false;

        /// <summary>
        /// Every range is followed by ";", the last one included, so two ranges give "r1;r2;".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbText = new StringBuilder();
            foreach (CRuleDateRange desc in m_data)
            {
                sbText.Append(desc.ToString());
                sbText.Append(";");
            }
            return sbText.ToString();
        }

        #region IDirtyIndicatorHost Members

        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator;}
            
            // Also reassigns the indicator on every range held, so later changes to any range mark
            // the new indicator.
            set 
            { 
                m_dirtyIndicator = value;
                m_data.ForEach(x => x.DirtyIndicator = value);
            }
        }

        #endregion
        #region IEnumerable<CRuleDateRange> Members

        public IEnumerator<CRuleDateRange> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }
        #endregion


        public void Clear()
        {
            m_data.Clear();
        }
    }
}
