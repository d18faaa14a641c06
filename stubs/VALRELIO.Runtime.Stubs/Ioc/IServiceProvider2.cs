// Stand-in for the VALRELIO IoC runtime (VALRELIO.Runtime.Ioc), which no registry serves.
using System;

namespace VALRELIO.Runtime.Ioc
{
    public interface IServiceProvider2
    {
        bool Contains(Type serviceType);

        void AddService(Type serviceType, object service);

        T GetService<T>();
    }
}
