/*
 * Console-based interaction: Display writes without a newline, so callers add line breaks
 * themselves, and Read returns one line.
 */
using System;

namespace ER.Licensing.Console
{
    internal class UserInteractionConsole : IUserInteraction
    {
        public void Display(string text)
        {
            System.Console.Write(text);
        }

        public string Read()
        {
            return System.Console.ReadLine();
        }
    }

}
