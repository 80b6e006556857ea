/*
 * Reads and writes BlacklistsSettings in the given file, directly under the settings root, since
 * no tenant name is passed.
 */
using ER.CloudStorage.Common;

namespace ER.Engine
{
    internal class CBlacklistsCache : Settings.CSettingsLoaderT<BlacklistsSettings>
    {
        public CBlacklistsCache(string strFileName)
            : base(strFileName)
        { }
    }
}
