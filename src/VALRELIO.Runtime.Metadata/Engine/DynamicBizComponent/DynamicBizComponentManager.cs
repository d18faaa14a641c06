/*
 * Static entry point that creates DynamicBizComponentBuilder instances and uses them to remove,
 * enable or disable dynamic business components. A shared publish service is resolved from the IoC
 * container when the type initializes, can be replaced through PublishService, and is handed to
 * each builder made here. Removal runs undo-publish, metadata removal and the UnPublishEvent
 * inside one transaction scope. Subscribers attach to the static PublishEvent and UnPublishEvent;
 * OnPublishEvent is internal for other callers, while removal raises UnPublishEvent itself.
 */
using System;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Core.Transactions;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Ioc;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
	public class DynamicBizComponentManager
	{
		#region 静态不变量

		private static readonly IMetadataProvider provider = new DefaultMetadataProvider();
		/// <summary>
		/// Resolved once at type initialization; the setter below replaces it only for builders
		/// created afterwards, and existing builders keep the instance they were given.
		/// </summary>
		private static IPublishService publishService = IocServiceManager.Provider.GetService<IPublishService>();

        #region 发布事件

        private static event PublishDelegate m_PublishEvent;
        
        [field: NonSerialized]
        public static event PublishDelegate PublishEvent
        {
            // The accessors forward to a private static field, so every subscriber is shared
            // across all instances.
            add { m_PublishEvent += value; }
            remove { m_PublishEvent -= value; }
        }
        [field: NonSerialized]
        private static event PublishDelegate m_UnPublishEvent;
        
        public static event PublishDelegate UnPublishEvent
        {
            add { m_UnPublishEvent += value; }
            remove { m_UnPublishEvent -= value; }
        }
        

        /// <summary>
        /// Raises the static event from an instance method; nothing happens when no handler is
        /// attached.
        /// </summary>
        internal void OnPublishEvent(IBizComponentInfo comInfo)
        {
            if (null != m_PublishEvent)
            {
                m_PublishEvent(comInfo);
            }
        }

        private void OnUnPublishEvent(IBizComponentInfo comInfo)
        {
            if (null != m_UnPublishEvent)
            {
                m_UnPublishEvent(comInfo);
            }
        }

        #endregion
        public static IPublishService PublishService
        {
            set { publishService = value; }
        }
       
        #endregion

        public static DynamicBizComponentBuilder CreateBuilder(string srcBizCompName, string targetBizCompName)
        {
            // Every CreateBuilder overload copies the current publish service into the new
            // builder.
            return new DynamicBizComponentBuilder(srcBizCompName, targetBizCompName)
            {
                PublishService = publishService
            };
        }

        public static DynamicBizComponentBuilder CreateBuilder(string srcBizCompName, string targetBizCompName, string newNamespace)
        {
            return new DynamicBizComponentBuilder(srcBizCompName, targetBizCompName, newNamespace)
            {
                PublishService = publishService
            };
        }

        public static DynamicBizComponentBuilder CreateBuilder(IBizComponentInfo bizComp, string targetBizCompName)
        {
            return new DynamicBizComponentBuilder(bizComp, targetBizCompName)
            {
                PublishService = publishService
            };
        }

        public static DynamicBizComponentBuilder CreateBuilder(IBizComponentInfo bizComp, string targetBizCompName, string newNamespace)
        {
            return new DynamicBizComponentBuilder(bizComp, targetBizCompName, newNamespace)
            {
                PublishService = publishService
            };
        }

        public static DynamicBizComponentBuilder CreateBuilder(string dynamicBizCompName)
        {
            return new DynamicBizComponentBuilder(dynamicBizCompName)
            {
                PublishService = publishService
            };
        }

        public static void RemoveDynamicBizComponent(string fullname)
        {
			// Complete is reached only when undo-publish, removal and the event handlers all
			// succeed; any exception skips it and is rethrown wrapped together with the full name.
			using (DefaultTransactionScope scope = new DefaultTransactionScope())
			{
				try
				{
					DynamicBizComponentBuilder bizBuilder = new DynamicBizComponentBuilder(fullname);
                    bizBuilder.PublishService = publishService;
					bizBuilder.UndoPublish();
					provider.RemoveObject(fullname);
                    // 触发UnPublish事件.
                    DynamicBizComponentManager manager = new DynamicBizComponentManager();
                    // A new manager exists only to reach the instance-level raiser of the static
                    // event; handlers run inside the transaction, so a handler that throws
                    // prevents Complete.
                    manager.OnUnPublishEvent(bizBuilder.BizComponentInfo);
                    scope.Complete();
				}
				catch (Exception exp)
				{
                    throw new VALRELIOMetadataException(exp, "000017$FAILURE_REMOVE_DYNAMICBIZCIOMONENT", new object[] { fullname });
				}
			}
        }

        public static void SetDisable(string dynamicBizCompName)
        {
            DynamicBizComponentBuilder bizBuilder = CreateBuilder(dynamicBizCompName);
            // The builder is created for the name and the name is passed again to SetDisable;
            // unlike removal, this runs outside any transaction scope.
            bizBuilder.SetDisable(dynamicBizCompName);
        }

        public static void SetEnable(string dynamicBizCompName)
        {
            DynamicBizComponentBuilder bizBuilder = CreateBuilder(dynamicBizCompName);
            bizBuilder.SetEnable(dynamicBizCompName);
        }
	}
}
