/*
 * One activity of a business component, either page-based or service-based. It points at a
 * metadata object, with an optional page state, flow node type, operation and parameters. Url is
 * read-only, and a flag marks the default activity.
 */
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 业务活动
    /// </summary>
    public interface IBizActivityInfo : IMetadataObject
    {
        BizActivityType ActivityType { get; set; }
        bool IsDefaultActivity { get; set; }
        string MetadataObjectName { get; set; }
        bool Enabled { get; set; }
        string PageState { get; set; }
        string FlowNodeType { get; set; }
        string Url { get; }
        MetadataList<ParameterInfo> Params { get;  }
        string OperationName { get; set; }
    }
}
