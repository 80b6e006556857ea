/*
 * Picks, among the immediate subfolders of a settings root, the "ExchangeRules.3.xml" file with
 * the earliest UTC creation time and returns its full path. It returns an empty string when no
 * subfolder holds that file, or when the search throws, for example because the root folder does
 * not exist. In that case the exception message is written to Trace.
 */
using System;

using System.Diagnostics;
using System.IO;
//
//
using ER.Native.Lib.Interop;


namespace ER.Engine.Licensing
{
    internal class CDemoLicenseVerificationFileSelector
    {
        private string SettingsRootPath { get; set; }

        public CDemoLicenseVerificationFileSelector(string strSettingsFolderPath)
        {
            SettingsRootPath = strSettingsFolderPath;
        }

        public string Proceed()
        {
            try
            {
                FileInfo fileInfoOldest = null;
                DirectoryInfo di = new DirectoryInfo(SettingsRootPath);
                foreach (DirectoryInfo subdir in di.GetDirectories())
                {
                    string strPath = Path.Combine(subdir.FullName, "ExchangeRules.3.xml");
                    FileInfo fileInfo = new FileInfo(strPath);
                    if (fileInfo.Exists)
                    {
                        if (fileInfoOldest == null)
                        {
                            fileInfoOldest = fileInfo;
                        }
                        else
                        {
                            // The comparison is strict, so when two creation times are equal the
                            // file found first is kept.
                            bool bLess = fileInfo.CreationTimeUtc < fileInfoOldest.CreationTimeUtc;
                            if (bLess)
                            {
                                fileInfoOldest = fileInfo;
                            }
                        }
                    }
                }
                if (null == fileInfoOldest)
                    return string.Empty;
                return fileInfoOldest.FullName;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(string.Format("Exception during settings file search. {0}", e.Message));
            }
            // Reached only after a caught exception, since both success paths return inside the
            // try.
            return string.Empty;
        }
    }
}
