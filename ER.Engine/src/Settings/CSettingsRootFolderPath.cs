/*
 * Resolves the settings root folder under the machine-wide application data folder and creates it
 * when it does not exist.
 */
using ER.Configuration;
using System;
using System.IO;


namespace ER.Engine.Settings
{
    /// <summary>
    /// Root folder for settings XML files, located in the common application data folder.
    /// </summary>
    public static class CSettingsRootFolderPath
    {
        /// <summary>
        /// Each read recomputes the path and checks the disk, so the folder is created again if it
        /// was deleted between reads.
        /// </summary>
        public static string Value
        {
            get
            {
                string strBasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string strPath = Path.Combine(strBasePath, CProductConfig.ProductDirectoryName);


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
