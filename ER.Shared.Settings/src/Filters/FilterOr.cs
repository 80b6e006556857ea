/*
 * Filter with no data of its own, always valid.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterOr : Filter
    {
        public override bool IsValid()
        {
            // There are no properties to check
            return true;
        }
    }
}
