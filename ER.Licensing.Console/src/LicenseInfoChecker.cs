/*
 * Builds the text for license output: a header, the current status with key and help link, and the
 * registration-code instructions. The status text comes from querying the native licensing layer
 * with the demo license verification file selected under the settings root folder. Each public
 * method returns a string; the callers display it.
 */
using ER.Configuration;
using ER.Engine.Licensing;
using ER.Engine.Settings;
using ER.Licensing.Console.Properties;
using ER.Native.Lib.Interop.Licensing;
using System;
using System.Text;

namespace ER.Licensing.Console
{
    internal class LicenseInfoChecker
    {
        public string GetLicenseInfo()
        {
            StringBuilder bld = new StringBuilder();
            bld.Append(GetLicenseHeader());
            bld.Append(GetLicenseStatus());

            return bld.ToString();
        }
        public string GetRegistrationCodeInfo()
        {
            // The builder starts with a newline, so the instructions are separated from the
            // previous output.
            StringBuilder bld = new StringBuilder(Environment.NewLine);

            string strRegKey = CLicensing.AcquireRegistrationKey();

            bld.AppendLine("Copy the registration code below and send it along with your license key " +
                "to info@licensing.example. Wait for us to respond with an activation code and then use the " +
                "/manualactivate parameter to activate the program manually.");
            bld.AppendLine();
            bld.AppendLine(Properties.Resources.IDS_REGISTRATION_CODE + "\t" + strRegKey);

            return bld.ToString();
        }
        public string GetLicenseHeader()
        {
            return String.Format(
                "{0}Licensing - {1}{0}{0}",
                Environment.NewLine,
                CProductConfig.ProductName);
        }
        public string GetLicenseStatus()
        {
            StringBuilder bld = new StringBuilder();

            bld.Append("License status:\t\t");

            string strDemoLicFile = new CDemoLicenseVerificationFileSelector(CSettingsRootFolderPath.Value).Proceed();

            // The query may throw, and the key and expiry checks below then read this freshly
            // constructed instance.
            LicenseInfo info = new LicenseInfo();
            try
            {
                info = CLicensing.QueryLicenseInfo(strDemoLicFile);

                string strLicStatus = GetLicenseStatus(info);

                bld.AppendLine(strLicStatus);
            }
            catch (Exception e)
            {
                bld.AppendLine("Error: " + e.Message);
            }

            if (!string.IsNullOrEmpty(info.LicenseKey))
            {
                string strLicKey = FormatLicenseKey(info.LicenseKey);
                bld.AppendLine("License key:\t\t" + strLicKey);
            }

            // The help link is shown when there is no license key yet or the license has expired.
            if (string.IsNullOrEmpty(info.LicenseKey) || info.IsExpired())
            {
                bld.AppendLine();
                bld.AppendLine("If you do not have the product license key yet, open the following URL to learn how to get it:");
                bld.AppendLine(CHelpConfigLoader.Load().LicensingManual);
            }

            return bld.ToString();
        }
        /// <summary>
        /// Trims the key, removes all dashes and regroups it in blocks of five. Example: "
        /// ABCDEFGHIJ-KL " becomes "ABCDEFGHIJKL", then "ABCDE-FGHIJ-KL". A key that is empty after
        /// trimming and dash removal is returned as is.
        /// </summary>
        public string FormatLicenseKey(String licenseKey)
        {
            licenseKey = licenseKey.Trim().Replace("-", string.Empty);
            if (String.IsNullOrEmpty(licenseKey))
            {
                return licenseKey;
            }

            StringBuilder buf = new StringBuilder();

            for (int i = 0; i < licenseKey.Length; i += 5)
            {
                // Math.Min keeps the last block within range, so a 12-character key ends with a
                // two-character block.
                String chunk = licenseKey.Substring(i, Math.Min(5, licenseKey.Length - i));
                if (String.IsNullOrEmpty(chunk))
                {
                    break;
                }

                if (buf.Length > 0)
                {
                    buf.Append("-");
                }

                buf.Append(chunk);
            }

            return buf.ToString();
        }
        /// <summary>
        /// Demo and temporary licenses report either expired or the days left; retail reports the
        /// seat count; any other type gives the not-supported text.
        /// </summary>
        private string GetLicenseStatus(LicenseInfo licInfo)
        {
            switch (licInfo.LicenseType)
            {
                case LicenseType.LICENSE_TYPE_DEMO:
                    {
                        if (licInfo.IsExpired())
                        {
                            return Resources.IDS_LIC_TRIAL_EXPIRED;
                        }

                        return String.Format(Resources.IDS_LIC_TRIAL_NOT_EXPIRED, licInfo.DemoDaysLeft());
                    }
                case LicenseType.LICENSE_TYPE_RETAIL:
                    {
                        return String.Format(Resources.IDS_LIC_RETAIL_ACTIVATED, licInfo.SeatsCount);
                    }
                case LicenseType.LICENSE_TYPE_TEMPORARY:
                    {
                        if (licInfo.IsExpired())
                        {
                            return Resources.IDS_LIC_TEMPORARY_EXPIRED;
                        }

                        return String.Format(Resources.IDS_LIC_TEMPORARY_NOT_EXPIRED, licInfo.DemoDaysLeft());
                    }
                default: return Resources.IDS_LIC_NOT_SUPPORTED;
            }
        }
    }
}
