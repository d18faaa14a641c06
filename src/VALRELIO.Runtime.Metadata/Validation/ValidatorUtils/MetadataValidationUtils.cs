/*
 * Holds the engine that validators use to look up other metadata, which can be replaced through a
 * static setter.
 */
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Validation.ValidatorUtils
{
    /// <summary>
    /// 元数据校验的公共设置
    /// </summary>
    public static class MetadataValidationUtils
    {
        private static IMetadataEngine engine;

        /// <summary>
        /// 校验器查找其他元数据所用的引擎，未设置时为运行时引擎<see cref="MetadataEngineFactory.Engine"/>
        /// </summary>
        public static IMetadataEngine Engine
        {
            // Setting null restores the fallback; the factory's engine is read on every get, so a
            // change there shows at once.
            get { return engine ?? MetadataEngineFactory.Engine; }
            set { engine = value; }
        }
    }
}
