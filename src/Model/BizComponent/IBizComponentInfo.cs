/*
 * Root description of a business component. It gathers the metadata objects it references, its
 * activities with a get-only default one, the events it exposes and its authorization items.
 * CreateSimpleBizComponent returns another object of this same interface.
 */
using VALRELIO.Runtime.Metadata.Model.BizDim;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.Event;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 业务构件信息
    /// </summary>
    public interface IBizComponentInfo : IRootMetadataObject
    {
        NoKeyNotifierList<RefMetadataObject> RefMetadataObjects
        {
            get;
        }

        MetadataList<IBizActivityInfo> Activities { get; }
        IBizActivityInfo DefaultActivity { get; }
        
        NoKeyNotifierList<IBizEventInfo> Events { get; }
        MetadataList<IBizAuthItemInfo> AuthItems { get; }
        IBizComponentInfo CreateSimpleBizComponent();
    }
}
