/*
 * Builds a static lookup, filled when Init runs, from each database foreign-key name to the two
 * entities and the link property that key relates, and answers lookups by that name. Init wraps
 * Load in trace logging. Load walks every table's foreign keys and, for each one, rescans all
 * entity metadata to find the non-abstract entities mapped to the owning table and to the master
 * table. Only keys whose link property is found are stored, so GetExceptionMessage returns null
 * for unresolved keys and for calls made before Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Common.Logging;

namespace VALRELIO.Runtime.Metadata.MetadataCach
{
    public class ForeignKeyCach
    {
        /// <summary>
        /// 日志记录工具
        /// </summary>
        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<ForeignKeyCach>();

        /// <summary>
        /// Shared by all threads and never cleared here; a later foreign key with the same name
        /// overwrites the earlier entry.
        /// </summary>
        private static IDictionary<string, ExceptionWrapper> _cach = new System.Collections.Concurrent.ConcurrentDictionary<string, ExceptionWrapper>();
        internal static void Init()
        {
            long logstart = logger.BeginWriteTraceLog(LogLevel.Trace, "开始初始化外键缓存");

            Load();

            logger.EndWriteTraceLog(logstart, LogLevel.Trace, "完成初始化外键缓存");
        }
        /// <summary>
        /// Names are matched exactly (ordinal, case-sensitive string comparison); an absent name
        /// gives null rather than an exception.
        /// </summary>
        public static ExceptionWrapper GetExceptionMessage(string foreignKeyName)
        {
            if (_cach.ContainsKey(foreignKeyName))
            {
                return _cach[foreignKeyName];
            }
            
            return null;
        }


        private static void Load()
        {
            IMetadataEngine engine=MetadataEngineFactory.Engine;
            // The outer walk visits only table objects. Each foreign key is handled on its own, so
            // an unresolved key is logged and the loop moves on to the next.
            engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) =>
            {
                IDataTableInfo tableInfo = rootObject as IDataTableInfo;
                foreach (var foreignKeyInfo in tableInfo.ForeignKeys)
                {
                    IPersistentEntityInfo selfEntity=null;
                    IPropertyInfo relationProp = null;
                    IPersistentEntityInfo mastEntity = null;
                    // Entities are matched by table full name: the master side comes from the
                    // key's MasterTable, the self side from the table that owns the key.
                    string mastTableName = foreignKeyInfo.MasterTable.FullName;
                    string tableName = foreignKeyInfo.GetParent<IDataTableInfo>().FullName;
                    // This nested walk over all entities runs once per foreign key. The both-found
                    // check sits at the top of the callback, so the walk stops on the entity after
                    // the pair is complete, and the last matching entity seen before then wins.
                    // When both names are the same table, one entity fills both slots.
                    engine.VisitObjects((IRootMetadataObject root, ref bool cancel1) =>
                        {
                            if (root is IPersistentEntityInfo)
                            {
                                IPersistentEntityInfo entityInfo = root as IPersistentEntityInfo;
                                if (selfEntity != null && mastEntity != null)
                                {
                                    cancel1 = true;
                                    return;
                                }
                                if (tableName == entityInfo.TableName && entityInfo.IsAbstracted == false)
                                {
                                    selfEntity = root as IPersistentEntityInfo;
                                }
                                if (mastTableName == entityInfo.TableName && entityInfo.IsAbstracted == false)
                                {
                                    mastEntity = root as IPersistentEntityInfo;
                                    return;
                                }

                            }

                        }
                        , RootObjectType.Entity);
                    if (selfEntity != null && mastEntity != null)
                    {

                        // Only the key's first column is compared. The self entity's link
                        // properties are searched first, then the master's, so a master-side
                        // property is used only when the self side has none.
                        relationProp = selfEntity.GetAllLinkProperties().FirstOrDefault(prop => prop.Relation.ColumnName == foreignKeyInfo.Columns[0].ColumnName);
                        if (relationProp == null)
                        {
                            relationProp = mastEntity.GetAllLinkProperties().FirstOrDefault(prop => prop.Relation.ColumnName == foreignKeyInfo.Columns[0].ColumnName);
                        }

                        if (relationProp == null)
                        {
                            logger.WriteTraceLog(LogLevel.Trace, string.Format("失败：缓存外键[{0}]与实体关系时，没有找到主实体[{1}]和关系实体[{2}]的对应关系属性", foreignKeyInfo.Name, selfEntity.FullName, mastEntity.FullName));
                        }

                    }
                    else
                    {
                        logger.WriteTraceLog(LogLevel.Trace, string.Format("失败：缓存外键[{0}]与实体关系时,没有找到相应的关系实体", foreignKeyInfo.Name));

                    }

                    // A non-null property is only possible when both entities were found, so
                    // selfEntity and mastEntity are non-null here.
                    if (relationProp != null)
                    {
                        var wrapper = new ExceptionWrapper();
                        wrapper.ForeignKeyName = foreignKeyInfo.Name;
                        wrapper.SelfEntityFullName = selfEntity.FullName;
                        wrapper.MastEntityFullName = mastEntity.FullName;
                        wrapper.SelfPropertyName = relationProp.Name;
                        _cach[foreignKeyInfo.Name] = wrapper;

                        // The success log prints the entities' short names, while the wrapper
                        // keeps their full names.
                        logger.WriteTraceLog(LogLevel.Trace, string.Format("成功：缓存外键[{0}]与实体关系成功，主实体[{1}]--关系实体[{2}]--关系属性[{3}]", foreignKeyInfo.Name, selfEntity.Name, mastEntity.Name, relationProp.Name));
                    }

                }

            }
                , RootObjectType.Table);
        }


    }

    /// <summary>
    /// Serializable record returned by GetExceptionMessage: the key name, the full names of the
    /// owning and master entities, and the name of the link property Load found.
    /// </summary>
    [Serializable]
    public class ExceptionWrapper
    {
        private string foreignKeyName;

        public string ForeignKeyName
        {
            get { return foreignKeyName; }
            set { foreignKeyName = value; }
        }
        private string selfEntityFullName;

        public string SelfEntityFullName
        {
            get { return selfEntityFullName; }
            set { selfEntityFullName = value; }
        }
        private string mastEntityFullName;

        public string MastEntityFullName
        {
            get { return mastEntityFullName; }
            set { mastEntityFullName = value; }
        }
        private string selfPropertyName;

        public string SelfPropertyName
        {
            get { return selfPropertyName; }
            set { selfPropertyName = value; }
        }

        private string moduleCode;
        /// <summary>
        /// 模块代码
        /// </summary>
        public string ModuleCode
        {
            get { return moduleCode; }
            set { moduleCode = value; }
        }

    }
}
