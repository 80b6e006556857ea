/*
 * Shows a fixed text chosen when the command is created; the selector passes the usage text when
 * arguments are missing or unknown.
 */
using System;

namespace ER.Licensing.Console.Commands
{
    internal class CommandSyntax : ICommand
    {
        private string m_strSyntax;

        public CommandSyntax(string syntax)
        {
            m_strSyntax = syntax;
        }

        public void Proceed(IUserInteraction ui)
        {
            if (ui == null)
            {
                throw new ArgumentNullException(nameof(ui));
            }

            ui.Display(m_strSyntax);
        }
    }
}
