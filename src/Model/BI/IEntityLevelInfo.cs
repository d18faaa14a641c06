/*
 * Describes a level whose members come from a persistent entity; the same level also serves as a
 * dimension-table data source. For parent-child hierarchies it carries the warehouse parent and
 * child key columns and the entity properties that link a row to its parent. Each settable name
 * comes with a get-only property object.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 实体类型的层次
    /// </summary>
    public interface IEntityLevelInfo : ILevelInfo, IDimTableDataSource
    {
        bool IsParentChildLevel { get; }

        /// <summary>
        /// 父子层次结构，外键字段
        /// </summary>
        string DwParentKey { get; set; }

        /// <summary>
        /// 父子层次结构，子键字段
        /// </summary>
        string DwChildKey { get; set; }

        /// <summary>
        /// 父子层次结构：父级关联笑一个父的实体
        /// </summary>
        string ParentPropertyName { get; set; }

        IPersistentPropertyInfo ParentProperty { get; }

        /// <summary>
        /// 父子层次结构：子级属性的名称，如果没有用实体主键
        /// </summary>
        string ChildPropertyName { get; set; }


        IPersistentPropertyInfo ChildProperty { get; }

        IPersistentEntityInfo Entity { get; }

        /// <summary>
        /// Get-only entity properties for the level's key and value, beside the DwKey and DwValue
        /// column names inherited from ILevelInfo.
        /// </summary>
        IPersistentPropertyInfo ValueProperty { get; }
        IPersistentPropertyInfo KeyProperty { get; }
    }
}
