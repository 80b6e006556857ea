/*
 * Windows Installer custom actions. One copies settings from a previous installation's agent
 * assembly config into a newer XML config file, and two open a URL read from an installer
 * property. The copy reads the old settings as name-to-text pairs, loads the XML config and
 * overwrites the properties whose names match, converting text where needed, before storing it.
 * Exceptions are written to the installer log and not rethrown.
 */
using Agent;
using C2.Interop;
using C2Common;
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;

namespace ExchangeRulesCA
{
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult RewriteAppConfig(Session session)
        {
            try
            {
                var oldInstallationPath = session["OLDINSTALLATIONPATH"];
                session.Log(string.Format("OLDINSTALLATIONPATH={0}", oldInstallationPath));

                // With no previous installation recorded there is nothing to copy, so the
                // remaining actions are skipped.
                if (string.IsNullOrEmpty(oldInstallationPath))
                {
                    session.Log("CalneLia Exchange Rules Service not found.");
                    return ActionResult.SkipRemainingActions;
                }

                // OpenExeConfiguration below takes this assembly path and reads the ".config" file
                // beside it.
                oldInstallationPath = Path.Combine(oldInstallationPath, "CalneLia.ER.Agent.dll");

                if (session != null)
                    session.Log("Begin RewriteAppConfig action");

                var strConfPath = Path.Combine(
                                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                Path.Combine("CalneLia Exchange Rules", "Config", "Agent.xml"));

                // If the new XML config already exists it is kept as is, and no old values are
                // copied.
                if (File.Exists(strConfPath))
                    return ActionResult.Success;

                var configWrapper = ConfigurationManager.OpenExeConfiguration(oldInstallationPath);

                var sectionGroup = configWrapper.SectionGroups["applicationSettings"];

                if (sectionGroup == null)
                    return ActionResult.Success;

                var appSettingsSection = sectionGroup.Sections["Agent.Properties.Settings"] as ClientSettingsSection;

                var oldValues = new Dictionary<string, object>();

                // Settings with no value element or XML node are skipped. Dictionary.Add throws on
                // a repeated name, which ends in the catch below.
                foreach (SettingElement setting in appSettingsSection.Settings)
                {
                    var valueElement = setting.Value;

                    if (valueElement == null)
                        continue;

                    var xmlNode = valueElement.ValueXml;

                    if (xmlNode == null)
                        continue;

                    oldValues.Add(setting.Name, xmlNode.InnerText);
                }

                var loader = new SettingsLoaderT<Config>();

                var config = loader.Load(strConfPath, false);

                // The loaded config is changed in memory first, and Store then writes it back to
                // the same path.
                RewriteOldConfig(config, oldValues);

                loader.Store(strConfPath, config);

                return ActionResult.Success;
            }
            catch (Exception ex)
            {
                session.Log(ex.Message);
            }

            // Reached only after an exception, which is logged by its message alone.
            return ActionResult.NotExecuted;
        }

        [CustomAction]
        public static ActionResult UninstallHyperLinkNavigator(Session session)
        {
            return HyperLinkNavigator(session["UNINSTALLURL"], session);
        }

        [CustomAction]
        public static ActionResult HelplHyperLinkNavigator(Session session)
        {
            return HyperLinkNavigator(session["HELPURL"], session);
        }

        /// <summary>
        /// Shared by both link actions. A failure to open the URL is logged and reported as
        /// NotExecuted rather than Failure.
        /// </summary>
        private static ActionResult HyperLinkNavigator(string strUrl, Session session)
        {
            try
            {
                HyperlinkNavigator.Open(strUrl);

                return ActionResult.Success;
            }
            catch (Exception ex)
            {
                session.Log(ex.Message);
            }

            return ActionResult.NotExecuted;
        }

        /// <summary>
        /// Matches public properties to old setting names by exact name. Names with no property are
        /// ignored, and properties with no old value keep what was loaded.
        /// </summary>
        private static void RewriteOldConfig(Config config, Dictionary<string, object> oldValues)
        {
            foreach (var property in config.GetType().GetProperties())
            {
                if (!oldValues.ContainsKey(property.Name))
                    continue;

                var value = oldValues[property.Name];

                // For example, "True" becomes true, and text that does not parse stays a string.
                if (property.PropertyType == typeof(bool))
                {
                    bool boolValue = false;
                    if (bool.TryParse(value as string, out boolValue))
                        value = boolValue;
                }

                if (property.PropertyType == typeof(long))
                {
                    long longValue = 0;
                    if (!long.TryParse(value as string, out longValue))
                        value = (long)0;

                    value = longValue;
                }

                // TryParse leaves 0 on failure, so "42" gives 42 and "abc" gives 0. The long
                // branch above works the same way, so "5000000000" gives 5000000000.
                if (property.PropertyType == typeof(int))
                {
                    int intValue = 0;

                    if (!int.TryParse(value as string, out intValue))
                        value = 0;

                    value = intValue;
                }

                // Properties of any other type receive the raw text.
                property.SetValue(config, value, null);
            }
        }

        /// <summary>
        /// Looks up one setting by name and converts its text with Convert.ChangeType, so "30" as
        /// int gives 30. A missing element, value or XML node yields default(T).
        /// </summary>
        protected T GetValue<T>(string strName, ClientSettingsSection appSettingsSection)
        {
            var settingElement = appSettingsSection.Settings.Get(strName);

            if (settingElement != null)
            {
                var valueElement = settingElement.Value;

                if (valueElement != null)
                {
                    var xmlNode = valueElement.ValueXml;

                    if (xmlNode != null)
                        return (T)Convert.ChangeType(xmlNode.InnerText, typeof(T));
                }
            }

            return default(T);
        }
    }
}
