/*
 * Shows the product header followed by the current license status, both built by
 * LicenseInfoChecker.
 */
using System;

namespace ER.Licensing.Console.Commands
{
    internal class CommandInfo : ICommand
    {
        public void Proceed(IUserInteraction ui)
        {
            if (ui == null)
            {
                throw new ArgumentNullException(nameof(ui));
            }

            LicenseInfoChecker lic = new LicenseInfoChecker();
            ui.Display(lic.GetLicenseInfo());
        }
    }
}
