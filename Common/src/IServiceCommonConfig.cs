namespace Common
{
    /// <summary>
    /// The configuration every service container is built with.
    /// </summary>
    public interface IServiceCommonConfig : IService
    {
        string ProductName { get; }
    }
}
