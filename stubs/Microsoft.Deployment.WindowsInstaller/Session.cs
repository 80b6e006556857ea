// Stands in for DTF's Session (Microsoft.Deployment.WindowsInstaller), the handle Windows Installer
// gives a managed custom action: the install's properties and its log.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// An install session whose host (the installer, here an example host) sets its properties and
    /// reads its log from the writer it gave.
    /// </summary>
    public sealed class Session
    {
        private readonly Dictionary<string, string> m_properties = new Dictionary<string, string>();
        private readonly TextWriter m_log;

        public Session(TextWriter log)
        {
            m_log = log;
        }

        /// <summary>
        /// A property that was never set reads as the empty string, as in Windows Installer.
        /// </summary>
        public string this[string strProperty]
        {
            get
            {
                string strValue;
                return m_properties.TryGetValue(strProperty, out strValue) ? strValue : string.Empty;
            }
            set
            {
                m_properties[strProperty] = value ?? string.Empty;
            }
        }

        public void Log(string strMessage)
        {
            m_log.WriteLine(strMessage);
        }

        /// <summary>
        /// Windows Installer shows the formatted record in its UI; here it goes to the log.
        /// </summary>
        public void Message(InstallMessage messageType, Record record)
        {
            m_log.WriteLine("{0}: {1}", messageType, record);
        }
    }
}
