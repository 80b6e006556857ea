namespace Common
{
    /// <summary>
    /// A shared object kept by a services container: created once on first request, then reset or
    /// discarded when the settings change.
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// Called once by the container right after the service is made.
        /// </summary>
        void Create(IServicesContainer parentContainer);

        /// <summary>
        /// True: the container discards the service after a settings change (a new one is made on
        /// the next request); false: it calls Reset instead.
        /// </summary>
        bool KillAfterSettingsChange { get; }

        void Reset();
    }
}
