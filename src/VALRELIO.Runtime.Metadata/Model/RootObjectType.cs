/*
 * Enumerates the kinds of root metadata objects; Any and AllEntities serve queries only, and
 * Relation and Package are aliases that reuse the values of EntityRelation and Packages.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 根元数据对象的类型
    /// </summary>
    public enum RootObjectType
    {
        /// <summary>
        /// 任意类型（仅用于查询）
        /// </summary>
        Any = 0,
        /// <summary>
        /// 所有实体：持久化实体与查询实体（仅用于查询）
        /// </summary>
        AllEntities,
        /// <summary>
        /// These members take consecutive values after AllEntities, so Entity is 2 and QueryEntity
        /// is 3; inserting a member here shifts every later value.
        /// </summary>
        Entity,
        QueryEntity,
        EntityRelation,
        Table,
        Page,
        Service,
        EnumType,
        NamedSql,
        Resource,
        Packages,
        EntityEditorView,
        BusinessDimension,
        Theme,
        BizComponent,
        DataModelingBizForm,
        DataModelingBizFormDetailTemplate,
        DataModelingBizFormTemplate,
        BizFormTemplate,
        BizPropertyTemplateInfo,
        DataDict,
        BizPage,
        /// <summary>
        /// 与<see cref="EntityRelation"/>相同
        /// </summary>
        Relation = EntityRelation,
        /// <summary>
        /// 与<see cref="Packages"/>相同
        /// </summary>
        Package = Packages,
    }
}
