/*
 * Binds an authorization item to the target kind given by BindingType. The page state, page action
 * and service operation strings narrow that target.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    //鉴权逻辑结构
    public interface IAuthBindingInfo:IOwnerAware
    {
        AuthBindingType BindingType { get; set; }
        string MetadataObjectName { get; set; }
        string PageState { get; set; } 
        string PageAction { get; set; } 
        string ServiceOperation { get; set; }
    }
}
