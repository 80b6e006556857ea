namespace ER.Engine.Common
{
    /// <summary>
    /// Marks an action the engine returns for the transport agent to carry out on the mail.
    /// </summary>
    public interface IMailAction
    {
    }
}
