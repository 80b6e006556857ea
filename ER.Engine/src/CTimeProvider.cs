/*
 * Supplies the machine's local current time through ITimeProvider by returning DateTime.Now.
 */
using System;

namespace ER.Engine
{
    class CTimeProvider : ITimeProvider
    {
        #region ITimeProvider Members

        public DateTime Now
        {
            get
            {
                return System.DateTime.Now;
            }
        }

        #endregion
    }
}
