/*
 * Exposes an unmanaged pointer to an ILogFileShared log-file structure.
 */
using C2Common;

namespace AD
{
    public interface IADLogFile
    {
        /// <summary>
        /// Returning a raw pointer requires an unsafe context.
        /// </summary>
        unsafe ILogFileShared* GetAdLogFile();
    }
}
