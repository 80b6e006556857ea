/*
 * Counts responses to one recipient against a limit per time window. For day units it keeps a
 * counter and the time of the last accepted item, and resets the counter once enough days have
 * passed. For minute and hour units it keeps the timestamps of accepted items and drops those
 * older than the window before checking the count.
 */
using System;
using System.Collections.Generic;
using Settings.Actions;

namespace ER.Engine.Processor.Services
{
    	using Enum = ActionAutoRespond.EnumTimeUnitType;

	internal class CAutorespondersTimeLog
	{
        private int m_iEmailCounter = 0;
		private object m_syncRoot = new object();

        private List<DateTime> m_data = new List<DateTime>();
        /// <summary>
        /// The window length used for minute and hour units is set in the constructor; for example,
        /// Minute with 15 gives 15 minutes. Any unit not listed in the switch keeps this one-hour
        /// default.
        /// </summary>
        private TimeSpan m_spanMax = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Day mode's reference point starts far in the past, so a first call finds many days
        /// elapsed and begins a new period.
        /// </summary>
        private DateTime m_lastDateTime = DateTime.Parse("01-01-1970");
        private int m_iMaxItemsInTimePeriod = 1;
        private ActionAutoRespond.EnumTimeUnitType m_enumTimeUnit = ActionAutoRespond.EnumTimeUnitType.Hour;
        private int m_iTimePeriod = 1;

		public CAutorespondersTimeLog(int iMaxItemsInTimePeriod, int iTimeFrequency, ActionAutoRespond.EnumTimeUnitType enumTimeUnit)
		{
			m_iMaxItemsInTimePeriod = iMaxItemsInTimePeriod;
			m_enumTimeUnit = enumTimeUnit;
			m_iTimePeriod = iTimeFrequency;

			switch (m_enumTimeUnit)
			{
				case Enum.Minute:
					m_spanMax = new TimeSpan(0, iTimeFrequency, 0);
					break;

				case Enum.Hour:
					m_spanMax = new TimeSpan(iTimeFrequency, 0, 0);
					break;

				case Enum.Day:
					m_spanMax = new TimeSpan(iTimeFrequency, 0, 0, 0);
					break;
			}
		}

		public bool AddItem()
		{
			lock(m_syncRoot)
			{
                bool bAdd = false;
                DateTime val_Now = DateTime.Now;

				if (m_enumTimeUnit == Enum.Day)
                {
				    // Counts calendar days and ignores the time of day: from 23:50 to 00:10 the
				    // next day this is 1, while the whole elapsed days on the next line are 0.
				    int iDaysDiv = (val_Now.Date - m_lastDateTime.Date).Days;
                    
                    double doubleDays = (val_Now - m_lastDateTime).Days;
                    // A new period starts when more than m_iTimePeriod whole days have elapsed, or
                    // when at least m_iTimePeriod calendar days have turned; with a period of 1,
                    // any change of date resets the counter to 1.
                    if (doubleDays > m_iTimePeriod || (iDaysDiv > 0 && iDaysDiv > m_iTimePeriod - 1 )) // couple days ago
                    {
                        m_iEmailCounter = 1;
                        m_lastDateTime = val_Now;
                        bAdd = true;
                    }
                    else 
                    {
                        if (m_iEmailCounter < m_iMaxItemsInTimePeriod)
                        {
                            // Each accepted item moves m_lastDateTime, so the day checks above
                            // measure from the latest accepted item, not from the start of the
                            // period.
                            m_lastDateTime = val_Now;
                            m_iEmailCounter++;
                            bAdd = true;
                        }
                    }
				}
				else
				{
					this.Reorganize();
					
					// Rejects once the window already holds m_iMaxItemsInTimePeriod items; with a
					// limit of 3, a fourth call inside the window returns false and is not
					// recorded.
					if (m_data.Count > m_iMaxItemsInTimePeriod - 1)
						return false;

					// Only accepted calls are stored, so rejected ones do not count toward later
					// checks.
					m_data.Add(DateTime.Now);
					return true;
				}
                
                return bAdd;
			}
		}

		/// <summary>
		/// Timestamps are appended in the order they were accepted. The scan stops at the first one
		/// inside the window and removes everything before it with a single RemoveRange.
		/// </summary>
		private void Reorganize()
		{
			lock (m_syncRoot)
			{
				DateTime val_Now = DateTime.Now;
				DateTime val_Compare = val_Now - m_spanMax;

				int iBigEnoughtMinIndex = -1;

				for (int i = 0; i < m_data.Count; i++)
				{
					if (m_data[i] >= val_Compare)
						break;

					iBigEnoughtMinIndex = i;
				}

				if (iBigEnoughtMinIndex > -1)
				{
					int iEndRange = iBigEnoughtMinIndex + 1;
					this.m_data.RemoveRange(0, iEndRange);
				}
			}
		}
	}
}
