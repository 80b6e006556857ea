/*
 * Reads settings from the applicationSettings section of this assembly's own .config file. It
 * exposes them through one shared, lazily created instance. The constructor locates the settings
 * section once, and GetValue reads it on each property access. The three Guid properties are
 * re-parsed from text on every call rather than cached.
 */
using System;
using System.Reflection;
using System.Xml;

namespace ER.Configuration
{
    internal class CConfiguration
    {
        // Singleton implementation from http://msdn.microsoft.com/en-us/library/ff650316.aspx
        static private volatile CConfiguration m_instance;
        static private object m_syncRoot = new object();
        public static CConfiguration Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists, and the inner
                // check stops two threads that both saw null from each building one.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new CConfiguration();
                    }
                }

                return m_instance;
            }
        }
        
        public CConfiguration()
        {
            // Opens the configuration file that belongs to the assembly's own path, not
            // necessarily to the host process.
            System.Configuration.Configuration conf = System.Configuration.ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            System.Configuration.ConfigurationSectionGroup appSettings = conf.SectionGroups["applicationSettings"];

            // If the group is absent, the section field stays null.
            if (appSettings != null)
            {
                m_appSettingsSection = appSettings.Sections["ER.Configuration.Properties.Settings"] as System.Configuration.ClientSettingsSection;
            }
        }

        /// <summary>
        /// Converts the setting's text through Convert.ChangeType, so T must be convertible from
        /// string. An unknown name, or a setting with no value XML, yields default(T), which is
        /// null for string.
        /// </summary>
        protected T GetValue<T>(string strName)
        {
            System.Configuration.SettingElement elem = m_appSettingsSection.Settings.Get(strName);
            if (elem != null)
            {
                System.Configuration.SettingValueElement value = elem.Value;

                if (value != null)
                {
                    XmlNode node = value.ValueXml;

                    if (node != null)
                    {
                        return (T)Convert.ChangeType(node.InnerText, typeof(T));
                    }
                }
            }

            return default(T);
        }
        
        public Guid ServiceGuidAttendant
        {
            get
            {
                return new Guid(GetValue<string>("ServiceGuidAttendant"));
            }
        }

        public Guid ServiceGuidSentItemsUpdate
        {
            get
            {
                return new Guid(GetValue<string>("ServiceGuidSentItemsUpdate"));
            }
        }

        public Guid ServiceGuidEngine
        {
            get
            {
                return new Guid(GetValue<string>("ServiceGuidEngine"));
            }
        }

        System.Configuration.ClientSettingsSection m_appSettingsSection;
    }
}
