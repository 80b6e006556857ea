/*
 * Text output and line input, so commands can prompt the user and show results.
 */
namespace ER.Licensing.Console
{
    internal interface IUserInteraction
    {
        void Display(string text);

        string Read();
    }
}
