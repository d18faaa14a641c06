/*
 * An authorization item with a label, a group and a list of bindings; its authorization and data
 * object types are plain strings.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    //业务授权项
    public interface IBizAuthItemInfo:IMetadataObject
    {
        AuthItemLabel Label { get; set; }
        string Group { get; set; }
        NoKeyNotifierList<IAuthBindingInfo> Bindings { get; }
        string AuthorizationType { get; set;}
        string DataObjectType { get; set; }
    }
}
