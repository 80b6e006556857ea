/*
 * Declares a single Block call, implemented by a type TypeActivator creates.
 */
namespace ER.Shared.ExchangeServerProvider.Interfaces
{
    public interface IMessageBlocker
    {
        void Block();
    }
}
