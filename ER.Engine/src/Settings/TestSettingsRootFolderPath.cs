/*
 * Resolves the rules tester settings folder, a "Rules Tester" subfolder of the product folder
 * under the machine-wide application data folder, and creates it when it does not exist.
 */
using ER.Configuration;
using System;
using System.IO;


namespace ER.Engine.Settings
{
    /// <summary>
    /// Root folder for rules tester settings XML files, located in the common application data folder.
    /// </summary>
    public static class TestSettingsRootFolderPath
    {
        public static string Value
        {
            get
            {
                string strBasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // Directory.CreateDirectory also creates the product folder if it is missing, so
                // one call makes both levels.
                string strPath = Path.Combine(Path.Combine(strBasePath, CProductConfig.ProductDirectoryName), "Rules Tester");

                if (!Directory.Exists(strPath))
                {
                    try
                    {
                        Directory.CreateDirectory(strPath);
                    }
                    catch (Exception ex)
                    {
                        // Any failure to create the folder is rethrown with the path in the
                        // message and the original exception as the inner exception.
                        throw new Exception(string.Format("Failed to create directory '{0}'", strPath), ex);
                    }
                }

                return strPath;
            }
        }
    }
}
