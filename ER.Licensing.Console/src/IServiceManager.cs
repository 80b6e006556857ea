/*
 * A named service that the activator restarts after a license is activated.
 */
namespace ER.Licensing.Console
{
    internal interface IServiceManager
    {
        string Name { get; }
        void Restart();
    }
}
