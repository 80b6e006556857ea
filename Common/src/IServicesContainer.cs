namespace Common
{
    /// <summary>
    /// Hands out one shared instance of each service type.
    /// </summary>
    public interface IServicesContainer
    {
        T GetService<T>() where T : class, IService, new();
    }
}
