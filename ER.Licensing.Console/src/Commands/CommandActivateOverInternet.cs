/*
 * Holds the optional license key from the command line and, when run, asks a new LicenseActivator
 * to activate it online. A null or blank key makes the activator prompt for it.
 */
using System;

namespace ER.Licensing.Console.Commands
{
    internal class CommandActivateOverInternet : ICommand
    {
        private string m_strLicenseKey;
        private IServiceManager m_serviceManager;

        public CommandActivateOverInternet(string licenseKey, IServiceManager serviceManager)
        {
            m_strLicenseKey = licenseKey;
            m_serviceManager = serviceManager ?? throw new ArgumentNullException(nameof(serviceManager));
        }
        public void Proceed(IUserInteraction ui)
        {
            if (ui == null)
            {
                throw new ArgumentNullException(nameof(ui));
            }

            // The activator gets this call's interaction object, which it uses for prompts and
            // messages.
            LicenseActivator activator = new LicenseActivator(ui, m_serviceManager);
            activator.ActivateOverInternet(m_strLicenseKey);
        }
    }

}
