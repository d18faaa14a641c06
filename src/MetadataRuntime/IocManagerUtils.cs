/*
 * Registers fallback implementations of three service interfaces in the shared IoC provider. Each
 * is registered only when nothing is registered for it yet, so services added earlier take
 * precedence and repeat calls add nothing. For each interface, a concrete type is located through
 * RuntimeResolver using a name string and an assignability predicate. That type is then built with
 * its parameterless constructor.
 */
using System;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Ioc;
using IServiceProvider = VALRELIO.Runtime.Ioc.IServiceProvider2;

namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// ioc服务管理工具
    /// </summary>
    public static class IocManagerUtils
    {
        /// <summary>
        /// 日志工具
        /// </summary>
        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger(typeof (IocManagerUtils));

        /// <summary>
        /// 加载基础服务
        /// </summary>
        public static void LoadIocService()
        {
            // All three registrations share one try block. An exception in one of them, such as a
            // resolved type with no public parameterless constructor, is logged and swallowed, and
            // the registrations after it are skipped.
            try
            {
                LoadIocServiceInternal();
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex);
            }
        }

        private static void LoadIocServiceInternal()
        {
            IServiceProvider provider = IocServiceManager.Provider;

            if (!provider.Contains(typeof (IDictionaryService)))
            {
                Type type = RuntimeResolver.ResolveRuntimeType("VALRELIO.Services.Dictionary", RuntimeResolver.IsAssignableTo(RuntimeResolver.Predicate, typeof(IDictionaryService)));
                // A null type means no implementation was found; the interface is then left
                // unregistered with no log entry.
                if (type != null)
                {
                    object obj = Activator.CreateInstance(type);
                    provider.AddService(typeof(IDictionaryService), obj);
                }
            }

            if (!provider.Contains(typeof(IRemoteDictionaryService)))
            {
                Type type = RuntimeResolver.ResolveRuntimeType("VALRELIO.Services.Dictionary.Interface", RuntimeResolver.IsAssignableTo(RuntimeResolver.Predicate, typeof(IRemoteDictionaryService)));
                if (type != null)
                {
                    object obj = Activator.CreateInstance(type);
                    provider.AddService(typeof(IRemoteDictionaryService), obj);
                }
            }

            if (!provider.Contains(typeof(IPublishService)))
            {
                Type type = RuntimeResolver.ResolveRuntimeType("VALRELIO.Integration", RuntimeResolver.IsAssignableTo(RuntimeResolver.Predicate, typeof(IPublishService)));
                if (type != null)
                {
                    object obj = Activator.CreateInstance(type);
                    provider.AddService(typeof(IPublishService), obj);
                }
            }

        }
    }
}
