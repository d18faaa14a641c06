/*
 * Keeps an in-memory cache of root metadata objects that are stored as serialized XML rows in the
 * VALRELIO_DYNAMIC_BIZ_COMPONENT table, and answers lookups from that cache. The static
 * constructor loads every row with F_STATE=1 once and fills three shared static maps: full name to
 * pair, object type to list of objects, and full name to storage info. Save writes the object to
 * the table first and then updates the maps. RemoveObject sets the row's F_STATE to 0 and then
 * drops its map entries. Name keys ignore case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using ApplicationException = System.ApplicationException;
using DbType = System.Data.DbType;
using VALRELIO.Runtime.Core.Transactions;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Core;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    /// <summary>
    /// 默认的动态业务组件元数据提供者，把元数据信息存储在公共数据库中。
    /// </summary>
    public class DefaultMetadataProvider : IMetadataProvider
    {
        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<DefaultMetadataProvider>();
        /// <summary>
        /// Holds one storage info per cached full name and is filled alongside _rootObjectPairs.
        /// GetStorageInfo indexes it directly, so a name missing here throws KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<string, MetadataStorageInfo> _storageInfos = new Dictionary<string, MetadataStorageInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Main cache keyed by full name, ignoring case, and also the lock object. The static
        /// constructor replaces this instance while holding the lock on the first one, so every
        /// later lock is taken on the replacement.
        /// </summary>
        private static Dictionary<string, MetadataPair> _rootObjectPairs = new Dictionary<string, MetadataPair>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Groups cached objects by their ObjectType. A type whose objects have all been removed
        /// keeps an empty list rather than losing its key.
        /// </summary>
        private static Dictionary<RootObjectType, IList<IRootMetadataObject>> _objectsByType = new Dictionary<RootObjectType, IList<IRootMetadataObject>>();
        private static readonly MetadataSerializer _serializer = MetadataSerializer.Instance;

        /// <summary>
        /// Runs once, before first use. GetAllObjectFromDataBase logs database errors and returns
        /// an empty dictionary, so a failed load leaves the caches empty rather than failing type
        /// initialization.
        /// </summary>
        static DefaultMetadataProvider()
        {
            lock (_rootObjectPairs)
            {
                long logId = logger.BeginWriteTraceLog(LogLevel.Info, "开始初始化动态业务组件");

                try
                {
                    _rootObjectPairs = GetAllObjectFromDataBase();
                    if (_rootObjectPairs == null) return;
                    foreach (KeyValuePair<string, MetadataPair> pair in _rootObjectPairs)
                    {
                        // Creates the list the first time a type is seen so that later objects of
                        // that type can be appended to it.
                        if (!_objectsByType.ContainsKey(pair.Value.ObjectType))
                            _objectsByType.Add(pair.Value.ObjectType, new List<IRootMetadataObject>());
                        _objectsByType[pair.Value.ObjectType].Add(pair.Value.MetadataObject);
                        // The key is the name column from the row. Names are already unique here,
                        // because a repeated name fails at pairs.Add in GetAllObjectFromDataBase
                        // and that row is logged and skipped.
                        _storageInfos.Add(pair.Key, new MetadataStorageInfo { MetadataFullName = pair.Key, MetadataType = pair.Value.ObjectType });
                    }
                }
                finally
                {
                    logger.EndWriteTraceLog(logId, LogLevel.Info, "结束初始化动态业务组件");
                }
            }
        }

        /// <summary>
        /// 获取全名称列表。
        /// </summary>
        /// <returns>符合条件的元数据全名称列表。</returns>
        public string[] GetFullNames()
        {
            // Returns the cache keys, which are the loaded F_METADATA_NAME values plus the
            // FullName of each saved object. Any exception yields null.
            try
            {
                return _rootObjectPairs.Select((obj) =>
                {
                    return obj.Key;
                }).ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取指定类型的元数据的全名称列表。
        /// </summary>
        /// <param name="objectType">元数据类型。</param>
        /// <returns>符合条件的元数据全名称列表。</returns>
        public string[] GetFullNames(RootObjectType objectType)
        {
            try
            {
                // A type that was never seen gives null, while a type whose objects were all
                // removed gives an empty array.
                if (_objectsByType.ContainsKey(objectType))
                {
                    return _objectsByType[objectType].Select((obj) =>
                    {
                        return obj.FullName;
                    }).ToArray();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取指定全名称的元数据对象的元数据对。
        /// </summary>
        /// <param name="fullName">元数据对象的全名称。</param>
        /// <returns>指定对象的元数据对。如果查找不到，返回null。</returns>
        public MetadataPair GetObjectPair(string fullName)
        {
            try
            {
                MetadataPair pair = null;
                // On a cache miss it reads the active row from the database. That result is not
                // added to the cache, and null is returned when there is no active row or when any
                // error occurs.
                if (!_rootObjectPairs.TryGetValue(fullName, out pair))
                {
                    pair = GetObjectFromDataBaseByFullName(fullName);
                }
                return pair;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 指定全名称的元数据是否存在。
        /// </summary>
        /// <param name="fullName">根对象的全名称。</param>
        /// <returns><c>true</c>元数据存在； <c>false</c>元数据不存在。</returns>
        public bool HasObject(string fullName)
        {
            try
            {
                // Checks the cache only; unlike GetObjectPair it never queries the database.
                return _rootObjectPairs.ContainsKey(fullName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存动态业务组件。
        /// </summary>
        /// <param name="rootObject">根元数据对象。</param>
        public void Save(IRootMetadataObject rootObject)
        {
            // The database write comes first, so if it throws, the caches stay unchanged.
            SaveToDataBase(rootObject);
            SaveAndUpdateDic(rootObject);
        }

        /// <summary>
        /// 删除动态业务组件。
        /// </summary>
        /// <param name="fullName">业务组件的全名</param>
        public void RemoveObject(string fullName)
        {
            // Marks the row inactive instead of deleting it, so SaveToDataBase can later
            // reactivate it under the same name.
            UpdateObjectFromDataBaseDisable(fullName);
            RemoveObjectfromDic(fullName);
        }

        /// <summary>
        /// 获取用于创建存储服务的上下文。
        /// </summary>
        /// <param name="metadataFullName">元数据对象的全名称。</param>
        /// <returns>存储服务的上下文。</returns>
        public MetadataStorageInfo GetStorageInfo(string metadataFullName)
        {
            return _storageInfos[metadataFullName];
        }

        /// <summary>
        /// 获取所有已得到的元数据存储信息。
        /// </summary>
        public MetadataStorageInfo[] StorageInfo
        {
            get
            {
                // Builds a new array on each call, so the caller gets a copy of the storage infos
                // as they were at that moment.
                IList<MetadataStorageInfo> storageInfos = _storageInfos.Select((storage) =>
                    {
                        return storage.Value;
                    }).ToList();
                return storageInfos.ToArray();
            }
        }

        #region 功能函数

        /// <summary>
        /// For a known name, it replaces the pair and moves the object to the end of its type list,
        /// and keeps the existing storage info. For a new name, it also adds a storage info entry.
        /// </summary>
        private void SaveAndUpdateDic(IRootMetadataObject rootObject)
        {
            lock (_rootObjectPairs)
            {
                MetadataPair pair;
                if (_rootObjectPairs.TryGetValue(rootObject.FullName, out pair))
                {
                    _rootObjectPairs[rootObject.FullName] = new MetadataPair(rootObject);
                    IList<IRootMetadataObject> list;
                    if (!_objectsByType.TryGetValue(rootObject.ObjectType, out list))
                    {
                        list = new List<IRootMetadataObject>();
                        _objectsByType.Add(rootObject.ObjectType, list);
                    }
                    // This removal only finds entries that compare equal to the new object, so a
                    // duplicate is avoided when the same object is saved twice.
                    if (list.Contains(rootObject))
                    {
                        list.Remove(rootObject);
                    }
                    list.Add(rootObject);
                }
                else
                {
                    _rootObjectPairs.Add(rootObject.FullName, new MetadataPair(rootObject));
                    IList<IRootMetadataObject> list;
                    if (!_objectsByType.TryGetValue(rootObject.ObjectType, out list))
                    {
                        list = new List<IRootMetadataObject>();
                        _objectsByType.Add(rootObject.ObjectType, list);
                    }
                    list.Add(rootObject);


                    MetadataStorageInfo info = new MetadataStorageInfo();
                    info.MetadataFullName = rootObject.FullName;
                    info.MetadataType = rootObject.ObjectType;
                    _storageInfos.Add(rootObject.FullName, info);
                }
            }
        }

        private void RemoveObjectfromDic(string fullName)
        {
            // The check outside the lock skips locking for names that are not cached, and the
            // lookup is repeated under the lock before anything is removed.
            if (_rootObjectPairs.ContainsKey(fullName))
            {
                lock (_rootObjectPairs)
                {
                    MetadataPair pair;
                    if (_rootObjectPairs.TryGetValue(fullName, out pair))
                    {
                        // Removes the entry from the type list, the main map and the storage infos
                        // together, so the three maps stay in step.
                        _objectsByType[pair.ObjectType].Remove(pair.MetadataObject);
                        _rootObjectPairs.Remove(fullName);
                        _storageInfos.Remove(fullName);
                    }
                }
            }
        }

        /// <summary>
        /// Each active row is deserialized on its own. A row that fails to deserialize, or whose
        /// name repeats, is logged and skipped while the others still load. A failure to open the
        /// database or run the query is logged and gives an empty case-insensitive dictionary.
        /// </summary>
        private static Dictionary<string, MetadataPair> GetAllObjectFromDataBase()
        {
            long logId = logger.BeginWriteTraceLog(LogLevel.Info, "开始从数据库反序列化元数据对象");
            try
            {
                Dictionary<string, MetadataPair> pairs = new Dictionary<string, MetadataPair>(StringComparer.OrdinalIgnoreCase);

                long logId2 = logger.BeginWriteTraceLog(LogLevel.Info, "开始打开数据库获取连接");
                GSqlDataAccess dataAccess = GSqlDataAccessFactory.GetDataAccess();
                dataAccess.OpenDatabase();
                // Only column 0 (the name) and column 1 (the XML) are read; the other selected
                // columns are unused.
                IDataReader reader = dataAccess.SelectReader("SELECT F_METADATA_NAME,F_METADATA_CONTENT,F_ROOT_METADATA_TYPE,F_CATALOG,F_UPDATE_TIME from VALRELIO_DYNAMIC_BIZ_COMPONENT WHERE F_STATE=1");
                logger.EndWriteTraceLog(logId2, LogLevel.Info, "结束打开数据库获取连接");

                long logId1 = logger.BeginWriteTraceLog(LogLevel.Info, "开始加载对象");
                try
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(0);
                        try
                        {
                            string xml = reader.GetString(1);

                            object obj = _serializer.DeserializeObject(xml);

                            pairs.Add(name, new MetadataPair((IRootMetadataObject)obj));
                        }
                        catch (Exception ex)
                        {
                            logger.WriteTraceLog(LogLevel.Error, "加载元数据对象失败：" + name + "，" + ex);
                        }
                    }
                }
                finally
                {
                    // Runs even when the read loop throws, so the reader and the connection are
                    // always released.
                    reader.Close();
                    dataAccess.CloseDatabase();
                    logger.EndWriteTraceLog(logId1, LogLevel.Info, "结束加载对象");
                }
                return pairs;
            }
            catch (Exception ex)
            {
                logger.WriteTraceLog(LogLevel.Error, "没有初始化GTP_DYNAMIC_BIZ_COMPONENT表：" + ex);

                return new Dictionary<string, MetadataPair>(StringComparer.OrdinalIgnoreCase); ;
            }
            finally
            {
                logger.EndWriteTraceLog(logId, LogLevel.Info, "结束从数据库反序列化元数据对象");
            }
        }

        /// <summary>
        /// Counts rows with this name whatever their F_STATE. An inactive row therefore counts as
        /// existing, and SaveToDataBase updates it instead of inserting a second row.
        /// </summary>
        private bool InnerHasObject(string fullname)
        {
            DataParameter par01 = new DataParameter(":name", fullname, DbType.AnsiString);

            GSqlDataAccess dataAccess = GSqlDataAccessFactory.GetDataAccess();
            try
            {
                dataAccess.OpenDatabase();

                int count = (int)dataAccess.SelectScalar("SELECT count(F_METADATA_NAME) FROM VALRELIO_DYNAMIC_BIZ_COMPONENT WHERE F_METADATA_NAME=:name", par01);
                return count != 0;
            }
            finally
            {
                dataAccess.CloseDatabase();
            }
        }

        /// <summary>
        /// Returns the first active row with this name, deserialized, or null when there is none.
        /// The loop returns on its first pass, and the finally still closes the reader and the
        /// connection. Deserialization errors go to the caller, and GetObjectPair catches them.
        /// </summary>
        private MetadataPair GetObjectFromDataBaseByFullName(string fullname)
        {
            DataParameter par01 = new DataParameter(":name", fullname, DbType.AnsiString);

            GSqlDataAccess dataAccess = GSqlDataAccessFactory.GetDataAccess();
            dataAccess.OpenDatabase();

            IDataReader reader = dataAccess.SelectReader("SELECT F_METADATA_NAME,F_METADATA_CONTENT,F_ROOT_METADATA_TYPE,F_CATALOG,F_UPDATE_TIME from VALRELIO_DYNAMIC_BIZ_COMPONENT where F_STATE=1 AND F_METADATA_NAME=:name", par01);
            try
            {
                while (reader.Read())
                {
                    string xml = reader.GetString(1);
                    object obj = _serializer.DeserializeObject(xml);
                    return new MetadataPair((IRootMetadataObject)obj);
                }
            }
            finally
            {
                reader.Close();
                dataAccess.CloseDatabase();
            }
            return null;
        }

        /// <summary>
        /// Changes only rows that are still active, so a name with no active row leaves the table
        /// unchanged.
        /// </summary>
        private void UpdateObjectFromDataBaseDisable(string fullName)
        {
            DataParameter par01 = new DataParameter(":name", fullName, DbType.AnsiString);

            GSqlDataAccess dataAccess = GSqlDataAccessFactory.GetDataAccess();
            try
            {
                dataAccess.OpenDatabase();
                dataAccess.ExecuteNonQuery("UPDATE VALRELIO_DYNAMIC_BIZ_COMPONENT set F_STATE=0,F_UPDATE_TIME=now() WHERE F_STATE=1 AND F_METADATA_NAME=:name", par01);
            }
            finally
            {
                dataAccess.CloseDatabase();
            }
        }

        /// <summary>
        /// Builds an INSERT statement as text instead of running it. Single quotes in the name,
        /// content and type are doubled so they stay inside their literals; for example a'b becomes
        /// 'a''b'. The catalog is empty and the state is 1.
        /// </summary>
        public string GetGsqlScript(IRootMetadataObject bizComponentInfo)
        {
            string xml = MetadataSerializer.Instance.SerializeObject(bizComponentInfo);
            string name = bizComponentInfo.FullName;
            string content = xml;
            string type = bizComponentInfo.ObjectType.ToString();
            string catalog = "";
            string dml = "INSERT INTO VALRELIO_DYNAMIC_BIZ_COMPONENT (F_METADATA_NAME,F_METADATA_CONTENT,F_ROOT_METADATA_TYPE,F_CATALOG,F_UPDATE_TIME, F_STATE) values('" +
                            name.Replace("'", "''") + "','" +
                            content.Replace("'", "''") + "','" +
                            type.Replace("'", "''") + "','" +
                            catalog + "',now(),1)";
            return dml;

        }

        /// <summary>
        /// Updates the row when any row with this name exists, otherwise inserts one. Either way
        /// the row ends up with the new XML, the type from ObjectType.ToString(), an empty catalog
        /// and F_STATE 1, so a disabled row is reactivated. The same parameter array serves both
        /// statements.
        /// </summary>
        private void SaveToDataBase(IRootMetadataObject bizComponentInfo)
        {
            string xml = MetadataSerializer.Instance.SerializeObject(bizComponentInfo);
            string name = bizComponentInfo.FullName;
            string type = bizComponentInfo.ObjectType.ToString();
            string catalog = "";
            DataParameter[] parameters = new DataParameter[]{
                 new DataParameter(":name",  name, DbType.AnsiString),
                 new DataParameter(":content",  xml),
                 new DataParameter(":type",  type),
                 new DataParameter(":catalog",  catalog),
                 new DataParameter(":state",  (int)1, DbType.Int16)
            };
            GSqlDataAccess dataAccess = GSqlDataAccessFactory.GetDataAccess();
            try
            {
                dataAccess.OpenDatabase();
                if (InnerHasObject(name))
                {
                    dataAccess.ExecuteNonQuery("UPDATE VALRELIO_DYNAMIC_BIZ_COMPONENT set F_METADATA_CONTENT=:content,F_ROOT_METADATA_TYPE=:type,F_CATALOG=:catalog,F_UPDATE_TIME=now(),F_STATE=:state WHERE F_METADATA_NAME=:name", parameters);
                }
                else
                {
                    dataAccess.ExecuteNonQuery("insert into VALRELIO_DYNAMIC_BIZ_COMPONENT (F_METADATA_NAME,F_METADATA_CONTENT,F_ROOT_METADATA_TYPE,F_CATALOG,F_UPDATE_TIME, F_STATE) values(:name,:content,:type,:catalog,now(),:state)", parameters);
                }
            }
            finally
            {
                dataAccess.CloseDatabase();
            }
        }

        #endregion
    }
}
