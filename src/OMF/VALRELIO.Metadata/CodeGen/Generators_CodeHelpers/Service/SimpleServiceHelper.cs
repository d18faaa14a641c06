/*
 * Builds the C# base-type lists for a generated service interface and its implementation class
 * from the persistent entity that Root is cast to. InterfaceSuper and AbstractSuper each read the
 * entity's parent and its key property. They then pick a base name: a framework service for a
 * recognised parent full name, a generic generated service for an abstract parent, or a plain
 * parent service otherwise. GetDataTypeName uses the same key-type lookup to turn entity-key data
 * types into KeyCriteria names. All three members cast Root to IPersistentEntityInfo and use the
 * result directly.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
    /// <summary>
    /// 简单业务服务类代码生成帮助类
    /// </summary>
    public class SimpleServiceHelper : AbstractServiceHelper
    {
        public SimpleServiceHelper(IRootMetadataObject root)
            : base(root)
        {
        }

        public override string InterfaceSuper
        {
            get
            {
                string parentEntityService = string.Empty;
                IPersistentEntityInfo entityInfo = Root as IPersistentEntityInfo;

                IPersistentEntityInfo parentEntity = entityInfo.ParentEntity;
                // With no EntityKey both keyName and dataTypeName stay null, and concatenating
                // null yields an empty string, so the first branch would emit "IGTPEntityService<,
                // Name>".
                string keyName = entityInfo.EntityKey == null ? null : entityInfo.EntityKey.PropertyName;
                string dataTypeName = keyName == null ? null : entityInfo[keyName].DataType.BasicRuntimeTypeName;

                // A missing parent and the root entity type both map to the generic entity
                // service, keyed by this entity's key type.
                if (parentEntity == null ||
                    parentEntity.FullName == VALRELIO_ENTITY_ENTITY_FULLNAME)
                {
                    parentEntityService =
                        "IGTPEntityService<" + dataTypeName + ", " + Name + ">";
                }
                else if (parentEntity != null &&
                    parentEntity.FullName == BASETREE_FULLNAME)
                {
                    parentEntityService =
                        "VALRELIO.Runtime.Biz.Service.Tree.ITreeService<" + Name + ">";
                }
                else if (parentEntity != null &&
                    parentEntity.FullName == SORT_ENTITY_FULLNAME)
                {
                    parentEntityService =
                        "VALRELIO.Runtime.Biz.Service.Sort.ISortService<" + dataTypeName + ", " + Name + ">";
                }
                else if (parentEntity != null &&
                    parentEntity.FullName == BASE_ENTITY_FULLNAME)
                {
                    parentEntityService =
                        "IBaseEntityService<" + dataTypeName + ", " + Name + ">";
                }
                else if (parentEntity.IsAbstracted)
                {
                    // A parent without its own key is still generic over the key type, so both
                    // dataTypeName and Name are passed; a keyed parent takes only Name.
                    if (parentEntity.EntityKey == null)
                    {
                        parentEntityService = parentEntity.Namespace +
                            ".Services.I" + parentEntity.Name + "Service<" + dataTypeName +
                            ", " + Name + ">";
                    }
                    else
                    {
                        parentEntityService = parentEntity.Namespace +
                            ".Services.I" + parentEntity.Name + "Service<" + Name + ">";
                    }
                }
                else
                {
                    // A concrete parent's service is used as is, with no type arguments.
                    parentEntityService = parentEntity.Namespace +
                        ".Services.I" + parentEntity.Name + "Service";
                }
                return parentEntityService;
            }
        }

        public override string AbstractSuper
        {
            get
            {
                string parentEntityService = string.Empty;
                IPersistentEntityInfo entityInfo = Root as IPersistentEntityInfo;

                IPersistentEntityInfo parentEntity = entityInfo.ParentEntity;
                // A missing parent is looked up under the root entity full name, so the
                // entity-service base can come from _dict.
                string parentName = parentEntity == null ? VALRELIO_ENTITY_ENTITY_FULLNAME : parentEntity.FullName;
                if (_dict.ContainsKey(parentName))
                {
                    // This covers both a missing parent and a keyless parent; each needs the
                    // child's key type as the first type argument.
                    if (parentEntity == null || parentEntity.EntityKey == null)
                    {
                        // EntityKey is used here without a null check, so this path needs the
                        // entity itself to declare a key.
                        string keyName = entityInfo.EntityKey.PropertyName;
                        string dataTypeName = entityInfo[keyName].DataType.BasicRuntimeTypeName;

                        parentEntityService = _dict[parentName] + "<" + dataTypeName + ", " + Name + ">";
                    }
                    else
                    {
                        parentEntityService = _dict[parentName] + "<" + Name + ">";
                    }
                }
                else if (parentEntity.IsAbstracted)
                {
                    if (parentEntity.EntityKey == null)
                    {
                        string keyName = entityInfo.EntityKey.PropertyName;
                        string dataTypeName = entityInfo[keyName].DataType.BasicRuntimeTypeName;
                        parentEntityService =
                            parentEntity.Namespace + ".Services." + parentEntity.Name +
                            "Service<" + dataTypeName + "," + Name + ">";
                    }
                    else
                    {
                        parentEntityService =
                            parentEntity.Namespace + ".Services." + parentEntity.Name +
                            "Service<" + Name + ">";
                    }
                }
                else
                {
                    parentEntityService =
                        parentEntity.Namespace + ".Services." + parentEntity.Name + "Service";
                }
                // The class list names the base class first and then the interface, for example
                // "BaseService<int, Name>, " followed by InterfaceName.
                return parentEntityService + ", " + InterfaceName;
            }
        }

        public override string GetDataTypeName(DataType dataType)
        {
            string name = base.GetDataTypeName(dataType);
            // Only EntityKey data types are rewritten; every other type keeps the name from the
            // base class.
            if (dataType != null && dataType.BasicType == BasicDataType.EntityKey)
            {
                IPersistentEntityInfo entity = Root as IPersistentEntityInfo;
                if (entity.EntityKey == null)
                {
                    // A keyless entity gets the non-generic KeyCriteria.
                    name = "KeyCriteria";
                }
                else
                {
                    string key = entity.EntityKey.PropertyName;
                    string dataTypeName = entity[key].DataType.BasicRuntimeTypeName;
                    // For an entity whose key property has runtime type int, this gives
                    // "KeyCriteria<int>".
                    name = "KeyCriteria<" + dataTypeName + ">";
                }
                // The array suffix is added after the generic form, giving for example
                // "KeyCriteria<int>[]".
                if (dataType.IsCollection)
                {
                    name = name + "[]";
                }
            }
            return name;
        }
    }
}
