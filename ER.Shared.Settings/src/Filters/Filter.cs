/*
 * Abstract base of the filter tree. Each subclass says through IsValid whether its own data is
 * complete.
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public abstract class Filter
    {
        public abstract bool IsValid();
    }
}
