/*
 * Performs online or manual license activation through the native licensing interop and then
 * reports the result. Both public methods wrap their work in Activate, which prints a blank line,
 * runs the work, prints a success line, restarts the engine service and shows the new license
 * status. The work lambdas first prompt for any input that is missing or invalid. If activation
 * throws, every later step is skipped and the exception goes to the caller.
 */
using ER.Configuration;
using ER.Native.Lib.Interop.Licensing;
using System;

namespace ER.Licensing.Console
{
    internal class LicenseActivator
    {
        private IUserInteraction m_ui;
        private IServiceManager m_serviceManager;
        public LicenseActivator(IUserInteraction ui, IServiceManager serviceManager)
        {
            m_ui = ui;
            m_serviceManager = serviceManager;
        }
        public void ActivateOverInternet(string licenseKey)
        {
            Activate(() =>
            {
                // The prompt runs inside the lambda, so it appears after the blank line that
                // Activate prints.
                licenseKey = ReadLicenseKeyIfEmpty(licenseKey);
                CLicensing.ActivateLicenseOnline(licenseKey);
            });
        }
        public void ActivateManually(string licenseKey, string activationCode, int seatsCount)
        {
            Activate(() =>
            {
                licenseKey = ReadLicenseKeyIfEmpty(licenseKey);
                activationCode = ReadActivationCodeIfEmpty(activationCode);
                seatsCount = ReadSeatsCountIfIncorrect(seatsCount);
                CLicensing.ActivateLicenseManually(licenseKey, activationCode, seatsCount);
            });
        }
        /// <summary>
        /// The success message, the restart and the status display follow activate() only when it
        /// returns normally, so an activation error never restarts the service.
        /// </summary>
        private void Activate(Action activate)
        {
            m_ui.Display(Environment.NewLine);

            activate();

            m_ui.Display(Properties.Resources.IDS_ACTIVATION_SUCCESFULLY + Environment.NewLine);
            TryRestartEngineService();

            LicenseInfoChecker licInfoChecker = new LicenseInfoChecker();
            m_ui.Display(licInfoChecker.GetLicenseStatus());
        }
        /// <summary>
        /// Null, empty or whitespace-only input prompts once. Whatever is read, even an empty line,
        /// is returned without another check.
        /// </summary>
        private string ReadLicenseKeyIfEmpty(string licenseKey)
        {
            if (String.IsNullOrWhiteSpace(licenseKey))
            {
                m_ui.Display("Enter your license key: ");
                licenseKey = m_ui.Read();

                m_ui.Display(Environment.NewLine);
            }
            return licenseKey;
        }
        private string ReadActivationCodeIfEmpty(string activationCode)
        {
            if (String.IsNullOrWhiteSpace(activationCode))
            {
                m_ui.Display("Enter your activation code: ");
                activationCode = m_ui.Read();

                m_ui.Display(Environment.NewLine);
            }
            return activationCode;
        }
        /// <summary>
        /// Any count of 0 or less prompts, including the int.MinValue that the selector uses for a
        /// missing count. A non-numeric reply becomes int.MinValue again and is passed on to the
        /// licensing call.
        /// </summary>
        private int ReadSeatsCountIfIncorrect(int seatsCount)
        {
            if (seatsCount <= 0)
            {
                m_ui.Display("Enter the number of licenses you purchased for this product: ");

                if (!int.TryParse(m_ui.Read(), out seatsCount))
                {
                    seatsCount = int.MinValue;
                }

                m_ui.Display(Environment.NewLine);

                return seatsCount;
            }
            return seatsCount;
        }
        /// <summary>
        /// Restart errors are caught and shown, so a failed restart does not hide the activation
        /// that already succeeded or stop the status display.
        /// </summary>
        private void TryRestartEngineService()
        {
            try
            {
                m_ui.Display("Restarting the " + CProductConfig.ServiceNameEngine + "..." + Environment.NewLine);
                m_serviceManager.Restart();
                m_ui.Display("The " + CProductConfig.ServiceNameEngine + " has been restarted successfully." + Environment.NewLine);
            }
            catch (Exception e)
            {
                m_ui.Display("Error: " + e.Message + Environment.NewLine);
            }

            m_ui.Display(Environment.NewLine);
        }
    }
}
