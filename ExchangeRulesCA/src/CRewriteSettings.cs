/*
 * Windows Installer custom action that shows an "Updating rules..." progress message and then has
 * the converter update the settings kept in a folder under the common application data directory.
 * It passes the converter a logger that writes to the installer log.
 */
using ER.Converter;
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.IO;

namespace ExchangeRulesCA
{
    public class CRewriteSettings
    {
        [CustomAction]
        public static ActionResult RewriteRulesSettings(Session session)
        {
            try
            {
                using (Record record = new Record(0))
                {
                    record.SetString(0, "Updating rules...");
                    session.Message(InstallMessage.ActionData, record);
                }

                string configFilePath = null;
                Converter converter = new Converter();

                configFilePath = Path.Combine(
                                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                @"CalneLia Exchange Rules");

                // Any exception from the converter lands in the catch below, which logs
                // ex.ToString() with its stack trace and fails the action.
                converter.UpdateSettings(configFilePath, new MSILog(session));
                return ActionResult.Success;
            }
            catch (Exception ex)
            {
                session.Log("Conversion failed. Error: " + ex.ToString());
                return ActionResult.Failure;
            }
        }
    }
}
