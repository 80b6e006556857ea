/*
 * Holds the manual-activation inputs from the command line and, when run, passes them to a new
 * LicenseActivator for offline activation. The inputs may be null or int.MinValue, because the
 * activator prompts for missing values.
 */
using System;

namespace ER.Licensing.Console.Commands
{
    internal class CommandActivateManually : ICommand
    {
        private string m_strLicenseKey;
        private string m_strActivationCode;
        private int m_nNumberOfLicenses;
        private IServiceManager m_serviceManager;

        /// <summary>
        /// Key, code and count are stored unchecked; only the service manager is required, because
        /// the activator uses it to restart the engine service.
        /// </summary>
        public CommandActivateManually(string licenseKey, string activationCode, int numberOfLicenses, IServiceManager serviceManager)
        {
            m_strLicenseKey = licenseKey;
            m_strActivationCode = activationCode;
            m_nNumberOfLicenses = numberOfLicenses;
            m_serviceManager = serviceManager ?? throw new ArgumentNullException(nameof(serviceManager));
        }
        public void Proceed(IUserInteraction ui)
        {
            if (ui == null)
            {
                throw new ArgumentNullException(nameof(ui));
            }
            // A new activator is built for each run so that it writes to the interaction object
            // passed in here.
            LicenseActivator activator = new LicenseActivator(ui, m_serviceManager);
            activator.ActivateManually(m_strLicenseKey, m_strActivationCode, m_nNumberOfLicenses);
        }
    }

}
