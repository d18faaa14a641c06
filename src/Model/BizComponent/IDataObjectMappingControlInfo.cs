/*
 * A mapping control aimed at a persistent entity by full name, with a related link property also
 * given by name.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public interface IDataObjectMappingControlInfo:IMappingControlInfo
    {
        string EntityFullName { get; set; }
        IPersistentEntityInfo TargetEntity { get; }
        string RelatedPropertyName { get; set; }
        ILinkPropertyInfo RelatedProperty { get; }
    }
}
