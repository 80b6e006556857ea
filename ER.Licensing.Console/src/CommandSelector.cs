/*
 * Turns the command-line arguments into one command object without running it. The first argument
 * is matched case-insensitively against four switches, and no arguments or an unknown switch give
 * the syntax help command. The arguments after the switch are read by position as license key,
 * activation code and license count. A missing key or code becomes null and a missing or
 * non-numeric count becomes int.MinValue; the activator later prompts for all of these.
 */
using ER.Licensing.Console.Commands;
using ER.Licensing.Console.Properties;
using System;

namespace ER.Licensing.Console
{
    internal class CommandSelector
    {
        private IUserInteraction m_ui;
        private IServiceManager m_serviceManager;
        public CommandSelector(IUserInteraction ui, IServiceManager serviceManager)
        {
            m_ui = ui ?? throw new ArgumentNullException(nameof(ui));
            m_serviceManager = serviceManager ?? throw new ArgumentNullException(nameof(serviceManager));
        }
        /// <summary>
        /// The switch must match exactly apart from case, so "/info" and "/INFO" both select the
        /// info command, but "-info" or "/info:x" fall through to the syntax text.
        /// </summary>
        public ICommand Proceed(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                return new CommandSyntax(Resources.IDS_SYNTAX);
            }

            string param = args[0];
            bool bIgnoreCase = true;

            if (String.Compare(param, "/info", bIgnoreCase) == 0)
            {
                return new CommandInfo();
            }
            if (String.Compare(param, "/activate", bIgnoreCase) == 0)
            {
                // The key is the second argument, so "/activate" alone passes null and the
                // activator prompts for the key.
                string strLicenseKey = GetLicenseKey(args);
                return new CommandActivateOverInternet(strLicenseKey, m_serviceManager);
            }
            if (String.Compare(param, "/regcode", bIgnoreCase) == 0)
            {
                return new CommandRegistrationCode();
            }
            if (String.Compare(param, "/manualactivate", bIgnoreCase) == 0)
            {
                string strLicenseKey = GetLicenseKey(args);
                string strActivationCode = GetActivationCode(args);
                int nNumberOfLicenses = GetNumberOfLicenses(args);
                return new CommandActivateManually(strLicenseKey, strActivationCode, nNumberOfLicenses, m_serviceManager);
            }

            return new CommandSyntax(Resources.IDS_SYNTAX);
        }
        private string GetLicenseKey(string[] args)
        {
            if (args.Length < 2)
            {
                return null;
            }
            return args[1];
        }
        private string GetActivationCode(string[] args)
        {
            if (args.Length < 3)
            {
                return null;
            }
            return args[2];
        }
        /// <summary>
        /// Examples: "/manualactivate K C 3" gives 3, "/manualactivate K C" gives int.MinValue, and
        /// "/manualactivate K C abc" also gives int.MinValue.
        /// </summary>
        private int GetNumberOfLicenses(string[] args)
        {
            int nValue = int.MinValue;
            // int.TryParse sets nValue to 0 when parsing fails, so the explicit int.MinValue
            // return keeps a bad count distinct from a parsed 0.
            if (args.Length >= 4 && !int.TryParse(args[3], out nValue))
            {
                return int.MinValue;
            }
            return nValue;
        }
    }
}
