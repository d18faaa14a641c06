/*
 * Runtime engine over a given container: DesignMode and NotifyEnabled are both fixed at false, and
 * all lookups come from AbstractMetadataEngine.
 */
using VALRELIO.Runtime.Metadata.Engine.Containers;

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 运行时元数据引擎：非设计态，元数据对象不发送变化通知
    /// </summary>
    public class RuntimeMetadataEngine : AbstractMetadataEngine
    {
        public RuntimeMetadataEngine(IMetadataContainer container)
            : base(container)
        {
        }

        public override bool DesignMode
        {
            get { return false; }
        }

        public override bool NotifyEnabled
        {
            get { return false; }
        }
    }
}
