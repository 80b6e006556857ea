/*
 * Holds license data filled in by the native licensing calls and derives expiry and remaining demo
 * days from it. For a non-retail license, DemoRelativePeriod is positive once it has run out and
 * zero or negative while days remain.
 */
namespace ER.Native.Lib.Interop.Licensing
{
    // The license type struct =
    public struct LicenseInfo
    {
        // member data:
        public string LicenseKey;
        public int LicenseKeyLength;
        public LicenseType LicenseType;
        public uint SeatsCount;
        public int DemoRelativePeriod;

        /// <summary>
        /// Any type other than retail expires only when the period is above zero, so 0 still counts
        /// as valid.
        /// </summary>
        public bool IsExpired()
        {
            if (LicenseType.LICENSE_TYPE_RETAIL == LicenseType)
                return false;

            return (DemoRelativePeriod > 0);
        }

        /// <summary>
        /// -5 gives 5 days, 0 gives 0, and 3 (expired) or any retail license also gives 0.
        /// </summary>
        public long DemoDaysLeft()
        {

            if (LicenseType.LICENSE_TYPE_RETAIL == LicenseType)
                return 0;

            if (DemoRelativePeriod > 0)
                return 0;

            return -DemoRelativePeriod;
            
        }

        public static LicenseInfo CreateEmpty()
        {
            // New instances carry a key of 26 NULs with that length stored alongside, start as
            // demo and have no seats.
            const int LICENSE_KEY_LEN = 26;

            LicenseInfo retVal = new LicenseInfo
                {
                    LicenseKey = new string('\0', LICENSE_KEY_LEN),
                    LicenseKeyLength = LICENSE_KEY_LEN,
                    SeatsCount = 0,
                    DemoRelativePeriod = 0,
                    LicenseType =  LicenseType.LICENSE_TYPE_DEMO
                };

            return retVal;
        }
    }

    /// <summary>
    /// Only RETAIL is special-cased in LicenseInfo, so TEMPORARY behaves like DEMO.
    /// </summary>
    public enum LicenseType : uint
    {
        LICENSE_TYPE_DEMO = 0,
        LICENSE_TYPE_RETAIL = 1,
        LICENSE_TYPE_TEMPORARY = 2
    };
}
