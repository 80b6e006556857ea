using Common.AD;

namespace Common
{
    /// <summary>
    /// A sender or recipient of a message: its main address and any other addresses it has.
    /// </summary>
    public interface IEmailPerson
    {
        UserAddress Address { get; }

        UserAddress[] OtherAddresses { get; }
    }
}
