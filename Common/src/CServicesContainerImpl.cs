using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Services container: holds the common configuration as its first service, makes each service
    /// type on its first request (then calls its Create) and returns that instance afterwards.
    /// After a settings change it discards the services that ask for it and resets the others.
    /// Thread-safe.
    /// </summary>
    public class CServicesContainerImpl : IServicesContainer
    {
        private readonly object m_syncRoot = new object();
        private readonly Dictionary<Type, IService> m_services = new Dictionary<Type, IService>();

        public CServicesContainerImpl(IServiceCommonConfig commonConfig)
        {
            commonConfig.Create(this);
            m_services.Add(commonConfig.GetType(), commonConfig);
        }

        public T GetService<T>() where T : class, IService, new()
        {
            lock (m_syncRoot)
            {
                IService service;
                if (!m_services.TryGetValue(typeof(T), out service))
                {
                    service = new T();
                    service.Create(this);
                    m_services.Add(typeof(T), service);
                }
                return (T)service;
            }
        }

        public void ResetAfterSettingsChange()
        {
            lock (m_syncRoot)
            {
                var killed = new List<Type>();
                foreach (KeyValuePair<Type, IService> pair in m_services)
                {
                    if (pair.Value.KillAfterSettingsChange)
                    {
                        killed.Add(pair.Key);
                    }
                    else
                    {
                        pair.Value.Reset();
                    }
                }

                foreach (Type type in killed)
                {
                    m_services.Remove(type);
                }
            }
        }
    }
}
