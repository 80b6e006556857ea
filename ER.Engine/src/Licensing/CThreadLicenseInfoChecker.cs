/*
 * Runs as a worker thread that repeatedly queries license info from a verification file. It
 * validates retail licenses at most once per configured interval and hands the result to the
 * engine's LicenseHolder. The loop period, the delay before the first pass and the validation
 * interval all come from settings, and each is forced into a fixed range. The first pass always
 * validates a retail license, because OnThreadStart backdates the last validation by 30 days.
 */
#region Imports

using System;
using C2Common;
using C2Common.LogFile;
using C2Common.Patterns;

using ER.Native.Lib.Interop.Licensing;

using ER.Engine.Properties;

#endregion

namespace ER.Engine.Licensing
{
	class CThreadLicenseInfoChecker : C2WorkerThreadBase
	{
		#region Constructors

		public CThreadLicenseInfoChecker()
            : base(LicenseCheckFrequency)
		{
            // Converts seconds to milliseconds: a setting of 0 gives 3600 s, stored as 3,600,000.
            m_iFirstLoopSleepTime = (int)(FirstLicenseCheckDelayTime)*1000;
		}
		#endregion
		#region Properties

        /// <summary>
        /// Seconds between retail validations. Non-positive settings become 172800 and larger ones
        /// are capped there; for example, 500000 gives 172800, while 3600 stays 3600.
        /// </summary>
        private static int LicenseValidationFrequencyCheck 
        {
            get
            {
                int iResult = (int)(Properties.Settings.Default.FrequencyLicenseValidationS);
				
                if (0 >= iResult)
                    iResult = 172800;					//2 days
																					
                return Math.Min(iResult, 172800);       //hardlimited to 2 days        
            }
        }

        /// <summary>
        /// Milliseconds between loop passes; a non-positive setting defaults to 1,800,000, and that
        /// is also the cap.
        /// </summary>
        private static int LicenseCheckFrequency
        {
            get
            {
                int iResult = (int)(Properties.Settings.Default.FrequencyLicenseCheckMs);
				
                if (0 >= iResult)
                    iResult = 1800000;					//30m
																					
                return Math.Min(iResult, 1800000);      //hardlimited to 30m               
            }
        }

		private DateTime LastLicenseValidationTime
		{ get; set; }


        private static int FirstLicenseCheckDelayTime
        {
            get
            {

                int iResult = (int)(Properties.Settings.Default.FirstLicenseCheckDelayS);

                if (0 >= iResult)
                    iResult = 3600;

                return Math.Min(iResult, 3600);
            }
        }

		#endregion
		#region Methods

		#region Internal

		protected override void OnThreadStart()
		{
			// 30 days is 2,592,000 s, which is above the 172,800 s cap, so the first retail check
			// validates.
			LastLicenseValidationTime = DateTime.Now - new TimeSpan(30, 0, 0, 0);
			
			base.OnThreadStart();

		}

		protected override bool OnThreadLoop()
		{
			try
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("License check start");

                
                CDemoLicenseVerificationFileSelector fileSelector = new CDemoLicenseVerificationFileSelector(Settings.CSettingsRootFolderPath.Value);

                string strVerificationFilePath = fileSelector.Proceed();

				LicenseInfo licenseInfo = CLicensing.QueryLicenseInfo(strVerificationFilePath);
				
				// regular license or unknown 
				bool bVerifyLicense = false;
				// Only retail licenses are ever validated; other types just use the queried info.
				if (LicenseType.LICENSE_TYPE_RETAIL == licenseInfo.LicenseType)
				{
                    bVerifyLicense = (DateTime.Now - LastLicenseValidationTime).TotalSeconds >= LicenseValidationFrequencyCheck;
				}

				if (bVerifyLicense)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("The license must be validated");
					licenseInfo = CLicensing.ValidateLicenseInfo(strVerificationFilePath);
					LastLicenseValidationTime = DateTime.Now;
				}

				// When a validation was done, its result replaces the queried one before being
				// stored.
				CSingletonT<CEngineState>.Instance.LicenseHolder.SetLicenseInfo(licenseInfo);

				// License types other than these three are stored but not logged.
				switch (licenseInfo.LicenseType)
				{
					case LicenseType.LICENSE_TYPE_DEMO:
						CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Demo mode - Validation period: {0} days ", licenseInfo.DemoDaysLeft()));
						break;
					case LicenseType.LICENSE_TYPE_TEMPORARY:
						CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Program is licensed using time limited key - Validation period: {0} days", licenseInfo.DemoDaysLeft()));
						break;
					case LicenseType.LICENSE_TYPE_RETAIL:
						CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Program is licensed using regular key - Available seats: {0}", licenseInfo.SeatsCount));
						break;
				}
			
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("License check end");
			}
			catch (Exception ex)
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Exception occured during license check");
			}

			return true;
		}
		#endregion
		#endregion
	}
}
