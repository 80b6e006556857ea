/*
 * Shows the instructions and this machine's registration code that manual activation needs, built
 * by LicenseInfoChecker.
 */
using System;

namespace ER.Licensing.Console.Commands
{
    internal class CommandRegistrationCode : ICommand
    {
        public void Proceed(IUserInteraction ui)
        {
            if (ui == null)
            {
                throw new ArgumentNullException(nameof(ui));
            }

            LicenseInfoChecker lic = new LicenseInfoChecker();
            ui.Display(lic.GetRegistrationCodeInfo());
        }
    }
}
