/*
 * Answers service calls that probe the engine. These are an echo that checks client compatibility,
 * the tenant names from the advanced settings file, and a licensing summary built from the engine
 * state. Failures in the first two calls reach the client as a FaultException.
 */
using System;
using System.Linq;
using System.ServiceModel;
using C2Common.Patterns;
using C2Common.LogFile;
using C2Common;
using ER.Native.Lib.Interop;
using Settings.Advanced;
using ER.Configuration;
using ER.Native.Lib.Interop.Licensing;
using ER.Engine.Common;
using ER.Engine.Processor;
using ER.Engine.Settings;


namespace ER.Engine
{
    public class SettingsStorageViewer : ISettingsStorageViewer
    {
        public string Echo(string strData)
        {
            CEngineState.Instance.LogFile.LogInfoMessage("Settings storage viewer. Echo: " + strData);

            // An incompatible echo string is logged as an error and rejected; a compatible one is
            // returned unchanged.
            if (!ServiceEchoChecker.IsCorrect(strData))
            {
                CEngineState.Instance.LogFile.LogErrorMessage("Settings storage viewer. Echo exception: "
                    + ServiceEchoChecker.MessageClientNotComaptibleWithServer);

                throw new FaultException(ServiceEchoChecker.MessageClientNotComaptibleWithServer);
            }

            return strData;
        }

        public string[] GetTenantNames()
        {
            try
            {
                CSettingsLoaderT<AdvancedSettings> loader = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");

                AdvancedSettings advancedSettings = loader.Load();

                // A missing tenant list yields an empty array rather than null.
                if (advancedSettings.Tenants == null)
                    return new string[0];

                return advancedSettings.Tenants.Select(x => x.Name).ToArray();
            }
            catch (Exception x)
            {
                // Any exception while loading or reading the settings reaches the client as a
                // fault that carries only the exception message.
                throw new FaultException(x.Message);
            }
        }

        public LicensingInfo GetLicensingInfo()
        {
            // With no license holder, the defaults of a new LicensingInfo are returned.
            LicensingInfo info = new LicensingInfo();

            var licenceHolder = CEngineState.Instance.LicenseHolder;

            if (licenceHolder != null)
            {
                var serverInfo = licenceHolder.LicenseInfo;

                info.DemoVersion = serverInfo.LicenseType == LicenseType.LICENSE_TYPE_DEMO;

                if (info.DemoVersion)
                {
                    // For a demo licence, the days left are filled in only while it has not
                    // expired.
                    info.DemoExpired = serverInfo.IsExpired();

                    if (!info.DemoExpired)
                        info.DemoDaysLeft = (int)serverInfo.DemoDaysLeft();
                }
                else
                {
                    // For other licences, the seat total comes from the licence, and usage is
                    // added only when a licensed-users container exists.
                    info.TotalSeatsCount = (int)serverInfo.SeatsCount;

                    var container = CEngineState.Instance.LicencedUsersContainer;
                    if (container != null)
                    {
                        info.UsedSeatsCount = container.UsedLicensesCount;
                        info.LicensesInUse = container.UsedLicenses;
                    }
                }
            }

            return info;
        }
    }
}
