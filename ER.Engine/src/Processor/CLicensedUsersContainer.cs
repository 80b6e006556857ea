/*
 * Tracks the distinct users that use licence seats, keyed case-insensitively by user ID with a
 * display value. It refuses new users once the seat count from the engine's licence holder is
 * reached. Demo licences add users with no limit check at all. Crossing 95% of the limit triggers
 * a warning notification and reaching the limit triggers an overflow notification, both sent
 * through the optional notification service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C2Common.Patterns;
using ER.Engine.Common;
using Common;
using Common.AD;
using ER.Engine.Processor.Services;
using ER.Engine.Processor.Notifs;
using ER.Native.Lib.Interop.Licensing;

namespace ER.Engine.Processor
{
    internal class CLicensedUsersContainer
    {
        private CServiceNotifSendersContainer m_notifsSenderService;

        public CLicensedUsersContainer(CServiceNotifSendersContainer notifsSenderService)
        {
            m_notifsSenderService = notifsSenderService;
        }

        public void Clear()
        {
            m_users.Clear();
        }

        public bool AddUser(UserAddress address, IAgentLogFile logFile)
        {
            // External addresses never take a seat and are reported as accepted.
            if (address.IsExternalEmailAddress)
            {
                return true;
            }
            // Internal users are keyed by distinguished name and store their SMTP address as the
            // display value.
            return AddUser(address.DistinguishedName, address.SmtpAddress, logFile);
        }

        public bool AddUser(string strUserID, string strUserDisplayName, IAgentLogFile logFile)
        {
            try
            {
                int iLicensesLimit;
                int? nWarningThreshold = null;
                lock (m_syncRoot)
                {
                    // An empty ID, or a user already counted, succeeds without changing the count,
                    // so repeated calls for the same user are harmless.
                    if (string.IsNullOrEmpty(strUserID) || m_users.ContainsKey(strUserID))
                    {
                        return true;
                    }

                    LicenseType licenseType = CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo.LicenseType;
                    // A limit applies only for licence types other than LicenseType.LICENSE_TYPE_DEMO; for
                    // that type users are added without any count check.
                    if (licenseType != LicenseType.LICENSE_TYPE_DEMO)
                    {
                        iLicensesLimit = (int)CSingletonT<CEngineState>.Instance.LicenseHolder.LicenseInfo.SeatsCount;

                        // Example with 10 seats: users 1 to 10 are added, and the 11th finds Count
                        // 10 >= 10 and is refused. With 0 seats, every new user is refused.
                        if (m_users.Count >= iLicensesLimit)
                        {
                            try
                            {
                                if (m_notifsSenderService != null)
                                {
                                    m_notifsSenderService.SenderLicensesOverflow.Proceed(m_users.Count, iLicensesLimit);
                                }
                            }
                            catch (Exception e)
                            {
                                logFile.LogException(e, "Failed to send license overflow critical notifications.");
                            }

                            // The logged figure is the count the new user would have made, for
                            // example 11/10.
                            logFile.LogErrorMessage(string.Format("Number of allowed licenses exceeded. {0}/{1}", m_users.Count + 1, iLicensesLimit));
                            return false;
                        }

                        // Warns when the new count exceeds 95% of the limit. With 100 seats the
                        // 96th user (95 + 1 > 95) triggers it and the 95th does not.
                        if (m_users.Count + 1d > iLicensesLimit * 0.95)
                        {
                            nWarningThreshold = iLicensesLimit;
                        }
                    }

                    m_users.Add(strUserID, strUserDisplayName);
                }

                // The warning is sent after the lock is released, and a failure to send it is only
                // logged.
                if (nWarningThreshold != null && m_notifsSenderService != null)
                {
                    try
                    {
                        m_notifsSenderService.SenderLicensesOverflowWarning.Proceed(m_users.Count, nWarningThreshold.Value);
                    }
                    catch (Exception e)
                    {
                        logFile.LogException(e, "Failed to send license overflow critical notifications.");
                    }
                }

                return true;
            }
            catch (Exception)
            {

            }
            // Reached when anything inside the outer try throws, for example while reading the
            // licence information; the call then returns false.
            return false;
        }

        public int UsedLicensesCount
        {
            get { return m_users.Count; }
        }

        public LicenseSeat[] UsedLicenses
        {
            get { return m_users.Values.Select(x => new LicenseSeat(x)).ToArray(); }
        }

        private Dictionary<string, string> m_users = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        private object m_syncRoot = new object();		
    }
}
