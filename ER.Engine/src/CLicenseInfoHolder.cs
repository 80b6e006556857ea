/*
 * Holds the engine's licence information behind one lock and loads it lazily on the first read,
 * unless a value was pushed in earlier. That first read asks CDemoLicenseVerificationFileSelector
 * for the oldest settings file and passes its path to CLicensing.QueryLicenseInfo. The result is
 * cached for all later reads.
 */
using ER.Native.Lib.Interop;
using ER.Native.Lib.Interop.Licensing;
using ER.Engine.Licensing;
using ER.Engine.Settings;


namespace ER.Engine
{
    internal class CLicenseInfoHolder
    {
        public CLicenseInfoHolder()
        {

        }

        internal void SetLicenseInfo(LicenseInfo info)
        {
            lock (m_syncRoot)
            {
                m_data = info;
                // Marking the data as loaded makes later reads return this value instead of
                // running the query.
                m_bLoaded = true;
            }
        }

        public LicenseInfo LicenseInfo
        {
            get
            {
                lock (m_syncRoot)
                {
                    if (m_bLoaded)
                    {
                        return m_data;
                    }
                    CDemoLicenseVerificationFileSelector filePathSelector
                        = new CDemoLicenseVerificationFileSelector(CSettingsRootFolderPath.Value);
                    string strSetingsPath = filePathSelector.Proceed();
                    m_data = CLicensing.QueryLicenseInfo(strSetingsPath);
                    m_bLoaded = true;
                    return m_data;
                }
            }
        }

        private LicenseInfo m_data;
        private bool m_bLoaded = false;
        private object m_syncRoot = new object();

    }
}
