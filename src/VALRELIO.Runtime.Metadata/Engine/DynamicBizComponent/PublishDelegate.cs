/*
 * Callback type for publish and unpublish notifications, given the component info.
 */
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    public delegate void PublishDelegate(IBizComponentInfo comInfo);
}
