/*
 * A runnable command that does all of its output through the interaction object.
 */
namespace ER.Licensing.Console.Commands
{
    internal interface ICommand
    {
        void Proceed(IUserInteraction ui);
    }

}
