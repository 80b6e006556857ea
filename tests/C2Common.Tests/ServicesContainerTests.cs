/*
 * Tests CServicesContainerImpl. The container creates its common config once when it is
 * constructed and makes each service type on first request, returning that instance afterward. On
 * a settings change it resets a service, or drops it so the next request makes a new one,
 * depending on KillAfterSettingsChange. The stub classes count Create and Reset calls so the test
 * can check these rules.
 */
using Common;
using Xunit;

namespace C2Common.Tests
{
    public class ServicesContainerTests
    {
        class CConfig : IServiceCommonConfig
        {
            public int Creates;
            public int Resets;
            public string ProductName { get { return "test"; } }
            public void Create(IServicesContainer parentContainer) { Creates++; }
            public bool KillAfterSettingsChange { get { return false; } }
            public void Reset() { Resets++; }
        }

        public class CKeptService : IService
        {
            public IServicesContainer Parent;
            public int Resets;
            public void Create(IServicesContainer parentContainer) { Parent = parentContainer; }
            public bool KillAfterSettingsChange { get { return false; } }
            public void Reset() { Resets++; }
        }

        public class CKilledService : IService
        {
            public void Create(IServicesContainer parentContainer) { }
            public bool KillAfterSettingsChange { get { return true; } }
            public void Reset() { }
        }

        [Fact]
        public void GetService_MakesEachTypeOnce_AndSettingsChangeKillsOrResetsIt()
        {
            var config = new CConfig();
            // The count is 1 before any service is requested, so the config is created during
            // construction.
            var container = new CServicesContainerImpl(config);
            Assert.Equal(1, config.Creates);

            CKeptService kept = container.GetService<CKeptService>();
            CKilledService killed = container.GetService<CKilledService>();
            // Create receives the container itself, so a service can reach other services through
            // it.
            Assert.Same(container, kept.Parent);
            Assert.Same(kept, container.GetService<CKeptService>());
            Assert.Same(killed, container.GetService<CKilledService>());

            // The kept service and the config should each be reset once; the service whose
            // KillAfterSettingsChange is true is dropped.
            container.ResetAfterSettingsChange();

            Assert.Same(kept, container.GetService<CKeptService>());
            Assert.Equal(1, kept.Resets);
            Assert.Equal(1, config.Resets);
            // NotSame shows that a new instance was made after the old one was dropped.
            Assert.NotSame(killed, container.GetService<CKilledService>());
        }
    }
}
