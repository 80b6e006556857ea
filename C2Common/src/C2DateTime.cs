using System;

namespace C2Common
{
    /// <summary>
    /// The clock the product reads the current local time from.
    /// </summary>
    public static class C2DateTime
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
