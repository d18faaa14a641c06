/*
 * An object subject to authorization. It holds its data object type, the target persistent entity,
 * the full name of the metadata object, a mapping control, the authorization type and an
 * organization object type.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 鉴权对象
    /// </summary>
    public interface IAuthDataObject:IMetadataObject
    {
        DataObjectType DataObjectType { get; set; }
        IPersistentEntityInfo TargetEntity { get; }
        string MetadataObjectFullName { get; set; }
        IMappingControlInfo MappingInfo { get; set; }
        AuthorizationType AuthorizationType { get; set; }
        string OrganizationObjectType { get; set; }
    }
}
