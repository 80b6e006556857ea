/*
 * Holds fixed product identity values as static read-only properties. Each returns a literal, so
 * none can vary at run time or be overridden by configuration.
 */
namespace ER.Configuration
{
    public class CProductConfig
    {
        public static string ProductName { get { return "CalneLia Exchange Rules Pro"; } }
        public static ProductType Product { get { return ProductType.ERPro; } }
        public static string STSId { get { return "3634"; } }
        public static string ProductDirectoryName { get { return "CalneLia Exchange Rules"; } }
        
        // don't change this
        public static string TransportAgentName { get { return "CalneLia Exchange Rules Transport Agent"; } }
                
        
        /// <summary>
        /// Display names of the three installed services. They pair by suffix with the service
        /// Guids read in CConfiguration.
        /// </summary>
        public static string ServiceNameAttendant { get { return "CalneLia Exchange Rules Attendant"; } }
        public static string ServiceNameSentItemsUpdate { get { return "CalneLia Exchange Rules Sent Items Update"; } }
        public static string ServiceNameEngine { get { return "CalneLia Exchange Rules Service"; } }

        /// <summary>
        /// Always true in this class, so callers branching on it take the Pro path unconditionally.
        /// </summary>
        public static bool IsProVersion { get { return true; } }

        public static string OAuth2MultitenantApplicationClientIDGlobal { get { return "00000000-0000-0000-0000-000000000000"; } }
    }
}
