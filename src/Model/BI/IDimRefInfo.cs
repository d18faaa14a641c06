/*
 * Links a dimension, given by name, to the entity property it maps onto. Each settable name has a
 * get-only object beside it, and MappingPropertyColumnName is read-only.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 维度引用信息
    /// </summary>
    public interface IDimRefInfo : IMetadataObject
    {

        string DimName { get; set; }
        IDimInfo DimInfo { get; }


        string MappingPropertyName { get; set; }
        IPropertyInfo MappingProperty { get;}

        string MappingPropertyColumnName { get; }
    }
}
