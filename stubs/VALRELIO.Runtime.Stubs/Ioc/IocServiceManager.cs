// Stand-in for the VALRELIO IoC runtime (VALRELIO.Runtime.Ioc), which no registry serves: a process-wide service registry.
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc
{
    public static class IocServiceManager
    {
        private static readonly IServiceProvider2 provider = new ServiceProvider();

        public static IServiceProvider2 Provider
        {
            get { return provider; }
        }

        private sealed class ServiceProvider : IServiceProvider2
        {
            private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

            public bool Contains(Type serviceType)
            {
                lock (this.services)
                {
                    return this.services.ContainsKey(serviceType);
                }
            }

            public void AddService(Type serviceType, object service)
            {
                lock (this.services)
                {
                    this.services[serviceType] = service;
                }
            }

            /// <summary>
            /// The registered service, or null.
            /// </summary>
            public T GetService<T>()
            {
                lock (this.services)
                {
                    object service;
                    return this.services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
                }
            }
        }
    }
}
