/*
 * Runtime startup listener that brings up the metadata layer. OnStart initializes the metadata
 * engine synchronously, then starts model tree and foreign key cache initialization on background
 * tasks that are not awaited. It then loads the IoC service routes and finally registers a loader
 * delegate with the exception message cache. That delegate reads resource metadata through
 * MetadataEngineFactory.Engine, so the engine must be initialized first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Resource;
using VALRELIO.Runtime.Metadata.MetadataCach;
using VALRELIO.Runtime.Metadata.ModelTree;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Runtime.Metadata
{
    public class MetadataEngineStartupListener : AbstractRuntimeListener
    {

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<MetadataEngineStartupListener>();

        /// <summary>
        /// 启动元数据引擎
        /// </summary>
        /// <param name="e"></param>
        public override void OnStart(RuntimeEventArgs e)
        {
            var opId = logger.BeginWriteTraceLog(LogLevel.Info, "开始初始化元数据引擎");
            MetadataEngineFactory.Init(); 
            logger.EndWriteTraceLog(opId, LogLevel.Info, "完成初始化元数据引擎");

            // Fire-and-forget: OnStart continues and returns without waiting, and exceptions
            // thrown inside these tasks are not observed here.
            Task.Factory.StartNew(() =>
            {
                ModelTreeManager.Init();
            });

            ///初始化外键缓存
            Task.Factory.StartNew(() =>
            {
                ForeignKeyCach.Init();
            });


            //启动由强类型服务构建的服务路由
            IocManagerUtils.LoadIocService();

            //加载异常消息资源信息
            opId = logger.BeginWriteTraceLog(LogLevel.Info, "开始初始化异常资源信息");
            this.InitExceptionResourceCache();
            logger.EndWriteTraceLog(opId, LogLevel.Info, "完成初始化异常资源信息");
        }

        /// <summary>
        /// 初始化异常资源的元数据信息，将所有异常资源信息加载到内存中、
        /// </summary>
        private void InitExceptionResourceCache()
        {
            // Each call to the delegate walks every Resource root object and adds each item's text
            // for each culture under the item name, an underscore and the culture key. Only then
            // does it look up the requested key.
            VALRELIOExceptionMetadatCache.Init((key, cultureInfo, _metadtaCache) =>
            {
                var metadataEngie = MetadataEngineFactory.Engine;
                // cancel is never set, so the visit covers all resource objects.
                metadataEngie.VisitObjects((IRootMetadataObject rootObject,
                                            ref Boolean cancel) =>
                {
                    var resourceInfo = rootObject as IResourceInfo;

                    foreach (var resourceItem in resourceInfo.Items)
                    {
                        foreach (var resultPair in (IEnumerable<KeyValuePair<CultureInfo, string>>)resourceItem.Value)
                        {
                            VALRELIOExceptionMetadatCache.AddMetadata(
                                resourceItem.Name + "_" +
                                SystemInfo.Instance.GetCultureKey(resultPair.Key),
                                resultPair.Value);
                        }
                    }
                }, RootObjectType.Resource);

                // With no culture the default culture key is used, so key "E001" with a null
                // culture is looked up as "E001_" followed by DefaultCultureKey.
                if( cultureInfo != null )
                    key = key + "_" + SystemInfo.Instance.GetCultureKey(cultureInfo);
                else
                    key = key + "_" + SystemInfo.Instance.DefaultCultureKey;

                if (_metadtaCache.ContainsKey(key))
                    return _metadtaCache[key];

                
                // A missing entry is logged as a warning and returned as an empty string, not
                // raised as an exception.
                logger.WriteTraceLog(LogLevel.Warn, "根据异常资源标识Key:[" + key + "]没有找到相应该的资源信息");

                return "";
            });
        }

        public override bool AllowParallel
        {
            get
            {
                return false;
            }
        }
    }
}
