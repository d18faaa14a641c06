/*
 * Builds SELECT statements for persistent entities from their metadata, in one of two ways. The
 * simple way selects every persistent column of one entity's table, using the entity name as the
 * table alias, and ANDs equality conditions on that entity's own properties. The path way takes
 * dotted property paths and builds a tree of SelectNode objects: one node per entity reached
 * through link properties, each with a generated T_n alias and join columns read from the relation
 * metadata. The tree writes its columns, FROM and LEFT OUTER JOIN clauses into a SelectBuilder,
 * and a WHERE clause is then resolved against the same tree. Each constructor ends with
 * _selectBuilder filled, and SQL and GSQL render it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Query;

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    /// <summary>
    /// BusinessObject 原来的生成规则太弱了，无法适应现在使用的需求,此类就要替代原来的BusinessObject中生成的GSql方法
    /// </summary>
    public class GSqlCreater
    {
        /// <summary>
        /// Set by every constructor; SQL() and GSQL() read it, so it must not be null by the time
        /// they are called.
        /// </summary>
        private SelectBuilder _selectBuilder;
        /// <summary>
        /// Counter behind RandomAlia; it is per instance, so aliases are unique only within one
        /// builder's tree.
        /// </summary>
        private int _tableCount = 0;

        #region 构造方法
        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="where"></param>
        public GSqlCreater(IPersistentEntityInfo EntityInfo, string where)
        {
            // The caller's where text is passed to the builder as given, with no " 1=1 " prefix
            // and no value formatting.
            SelectBuilder sb = GetSelectFrom(EntityInfo);
            sb.WHERE(where);
            _selectBuilder = sb;
        }

        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="PropertiesPath">key表示属性的路径如Order.Customer.CustomerID，value表示查询出来的列的显示名称</param>
        /// <param name="where">where条件中用方的表名你不知道，最好用 $.*来代表下表如 $.name = '张三' </param>
        public GSqlCreater(string entityName, IDictionary<string, string> PropertiesPath, string where)
        {
            // Params is null here, so the inner builder adds only " 1=1 " and the caller's where
            // text is then passed to WHERE as given.
            this.InnerGSqlBuilder(entityName, PropertiesPath, null);
            _selectBuilder.WHERE(where);
        }

        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="metadataName">对象元数据别名</param>
        /// <param name="Params">key为属性的名称，value为值</param>
        public GSqlCreater(string metadataName, IDictionary<string, object> Params)
        {
            // The alias is resolved through the metadata engine, and all conditions must be direct
            // properties of that entity.
            this.InnerGSqlBuilder(MetadataEngineFactory.Engine.GetObject<IPersistentEntityInfo>(metadataName), Params);
        }

        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="metadataName">对象元数据别名</param>
        /// <param name="propertyname">属性的名称</param>
        /// <param name="value">属性的值</param>
        public GSqlCreater(string metadataName, string propertyname, object value) : this(MetadataEngineFactory.Engine.GetObject<IPersistentEntityInfo>(metadataName), propertyname, value)
        {

        }

        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="persistentEntityInfo">持久类的元数据</param>
        /// <param name="propertyname">属性的名称</param>
        /// <param name="value">属性的值</param>
        public GSqlCreater(IPersistentEntityInfo persistentEntityInfo, string propertyname, object value)
        {
            // Wraps the single condition in a dictionary so it takes the same path as the
            // multi-condition constructor.
            IDictionary<string, object> Params = new Dictionary<string, object>();
            Params.Add(propertyname, value);
            this.InnerGSqlBuilder(persistentEntityInfo, Params);
            
        }

        /// <param name="entityName">对象元数据别名</param>
        /// <param name="PropertiesPath">key表示属性的路径如Order.Customer.CustomerID，value表示查询出来的列的显示名称</param>
        /// <param name="propertyname">where条件中的属性路径如： Order.Customer.CustomerID</param>
        /// <param name="value">where条件中的属性值</param>
        public GSqlCreater(string entityName, IDictionary<string, string> PropertiesPath, string propertyname, object value) : this(entityName, PropertiesPath, new Dictionary<string, object>() { { propertyname, value } })
        {

        }

        /// <summary>
        /// 创建此类时只要传入 对象元数据 生成默认的SQL语句
        /// </summary>
        /// <param name="entityName">对象元数据别名</param>
        /// <param name="PropertiesPath">key表示属性的路径如Order.Customer.CustomerID，value表示查询出来的列的显示名称</param>
        /// <param name="Params">where条件中的属性路径如： Order.Customer.CustomerID ， where条件中的属性值</param>
        public GSqlCreater(string entityName, IDictionary<string, string> PropertiesPath, IDictionary<string, object> Params)
        {
            // The whole statement, conditions included, comes from the path-based builder.
            this.InnerGSqlBuilder(entityName, PropertiesPath, Params);
        }
        #endregion

        #region 实现方法
        /// <summary>
        /// Resolves the root entity, then turns each dotted key of PropertiesPath into nodes. The
        /// first segment names the root, middle segments are link properties that become joined
        /// child nodes, and the last segment is a persistent property selected on the node reached.
        /// For example, Order.Customer.CustomerID selects CustomerID from a T_1 node joined to root
        /// T_0 through the Customer link.
        /// </summary>
        private void InnerGSqlBuilder(string entityName, IDictionary<string, string> PropertiesPath, IDictionary<string, object> Params)
        {            
            IPersistentEntityInfo persistentEntityInfo = MetadataEngineFactory.Engine.GetObject<IPersistentEntityInfo>(entityName);
            SelectNode root = new SelectNode();
            // Each path starts again from the root, so paths that share a prefix such as
            // Order.Customer reuse the same child node and its alias.
            foreach (var property in PropertiesPath)
            {
                SelectNode temp = root;
                IPersistentEntityInfo entity = persistentEntityInfo;
                string[] propertyNames = property.Key.Split('.');
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    string propertyName = propertyNames[i];
                    // A key with no dot only reaches this branch, so it names the root but selects
                    // no column.
                    if (i == 0)
                    {
                        // The root gets its alias only when its name changes, so many paths with
                        // the same first segment keep a single alias.
                        if (temp.NodeName != propertyName)
                        {
                            temp.AsName = RandomAlia();
                            temp.NodeName = propertyName;
                            temp.Entity = entity;

                        }
                    }
                    else if (i < propertyNames.Length - 1)
                    {
                        SelectNode temp1;
                        // The node is created and joined only on the first visit to a segment
                        // under this parent; later visits just walk into it.
                        if (!temp.ChildNodes.TryGetValue(propertyName, out temp1))
                        {
                            temp1 = new SelectNode();
                            temp.ChildNodes.Add(propertyName, temp1);
                            temp1.ParentNode = temp;

                            temp1.AsName = RandomAlia();
                            temp1.NodeName = propertyName;

                            IPersistentEntityInfo old = entity;
                            // The middle segment must be a link property; a plain property or an
                            // unknown name throws the CAN_NOT_FIND_PROPERTY metadata exception.
                            ILinkPropertyInfo link = entity[propertyName] as ILinkPropertyInfo;
                            if (link == null)
                            {
                                throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", new object[] { entity.FullName, propertyName });
                            }
                            entity = link.OppositeEntity;
                            temp1.Entity = entity;

                            // CurrentJoinColumnName is the column on this node's table and
                            // ParentJoinColumnName the column on the parent's table. GetGsql joins
                            // them as parent.ParentJoinColumnName = child.CurrentJoinColumnName.
                            // Any other relation type leaves both unset.
                            switch (link.Relation.RelationType)
                            {
                                case RelationType.ManyToOne:
                                    // For many-to-one, the relation column sits on the parent and
                                    // points at the target's key; for Order.Customer the join is
                                    // T_0.<relation column> = T_1.<Customer key column>.
                                    temp1.CurrentJoinColumnName = (link.Relation.DestinationEntity.EntityKey.KeyProperty as IPersistentPropertyInfo).ColumnName;
                                    temp1.ParentJoinColumnName = link.Relation.ColumnName;
                                    break;
                                case RelationType.OneToMany:
                                    // On the source side, the relation column lives on the child
                                    // table and matches the parent's key; on the other side the
                                    // roles swap, with the parent's relation column matched to the
                                    // child's key.
                                    if (link.IsSource)
                                    {
                                        temp1.CurrentJoinColumnName = link.Relation.ColumnName;
                                        temp1.ParentJoinColumnName = (old.EntityKey.KeyProperty as IPersistentPropertyInfo).ColumnName;
                                    }
                                    else
                                    {
                                        temp1.CurrentJoinColumnName = (entity.EntityKey.KeyProperty as IPersistentPropertyInfo).ColumnName;
                                        temp1.ParentJoinColumnName = link.Relation.ColumnName;
                                    }
                                    break;
                                case RelationType.OneToOne:
                                    if (link.IsSource)
                                    {
                                        temp1.CurrentJoinColumnName = link.Relation.ColumnName;
                                        temp1.ParentJoinColumnName = (old.EntityKey.KeyProperty as IPersistentPropertyInfo).ColumnName;
                                    }
                                    else
                                    {
                                        temp1.CurrentJoinColumnName = (entity.EntityKey.KeyProperty as IPersistentPropertyInfo).ColumnName;
                                        temp1.ParentJoinColumnName = link.Relation.ColumnName;
                                    }
                                    break;

                            }
                        }
                        // Walks down so the next segment is looked up on the linked entity.
                        temp = temp1;
                        entity = temp1.Entity;
                    }
                    else if (i == propertyNames.Length - 1)
                    {
                        // The final segment must be a persistent property of the node's entity; a
                        // link property or an unknown name throws.
                        if (temp.Entity[propertyName] is IPersistentPropertyInfo)
                        {
                            IPersistentPropertyInfo pro = temp.Entity[propertyName] as IPersistentPropertyInfo;
                            // A duplicate path keeps the display name given first.
                            if (!temp.Propertys.ContainsKey(pro))
                            {
                                temp.Propertys.Add(pro, property.Value);
                            }
                        }
                        else
                        {
                            throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", new object[] { temp.Entity.FullName, propertyName });
                        }
                    }
                }
            }
            // Columns, FROM and joins are all emitted in one depth-first walk starting at the
            // root.
            this._selectBuilder = new SelectBuilder();
            root.GetGsql(_selectBuilder);

            // " 1=1 " lets each condition be added with a leading " AND " whether or not
            // conditions come before it.
            string where = " 1=1 ";
            if (Params != null)
            {
                foreach (var para in Params)
                {
                    //属性路径如Order.Customer.CustomerID：首段是根节点，中间各段是已选出的关联节点
                    string[] propertyNames = para.Key.Split('.');
                    // The last segment is the property to compare; segments from the second up to
                    // the one before last walk child nodes. The first segment is skipped and taken
                    // as the root.
                    string propertyName = propertyNames[propertyNames.Length - 1];
                    object propertyValue = para.Value;
                    SelectNode node = root;
                    IPersistentEntityInfo entity = persistentEntityInfo;
                    for (int i = 1; i < propertyNames.Length - 1; i++)
                    {
                        // The middle segments must already exist as nodes built from
                        // PropertiesPath, since the dictionary indexer throws KeyNotFoundException
                        // for a path that was not selected.
                        node = node.ChildNodes[propertyNames[i]];
                        entity = node.Entity;
                    }
                    // Here a condition may name a link property as well as a persistent one; a
                    // missing name throws CAN_NOT_FIND_PROPERTY.
                    IPropertyInfo property = entity[propertyName];
                    if (property == null)
                    {
                        throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", new object[] { entity.FullName, propertyName });
                    }
                    where += " AND ";
                    if (property is IPersistentPropertyInfo)
                    {
                        IPersistentPropertyInfo persTemp = property as IPersistentPropertyInfo;
                        // Only the first compiled column for the current culture is compared,
                        // qualified with the node's T_n alias.
                        string[] columns = (persTemp as IPropertyExpression).CompileDataFieldExpression(SystemInfo.Instance.CurrentCultureKey);
                        where += node.AsName + "." + columns[0];
                    }
                    else if (entity[propertyName] is ILinkPropertyInfo)
                    {
                        ILinkPropertyInfo link = entity[propertyName] as ILinkPropertyInfo;
                        where += node.AsName + "." + link.ColumnName;
                    }
                    // Strings beginning with ":" are inserted without quotes. Other strings are
                    // quoted with single quotes doubled, so O'Brien becomes 'O''Brien'. Null
                    // becomes IS NULL. A DateTime becomes an ODBC {ts'yyyy-MM-dd HH:mm:ss'}
                    // literal, and any other value is concatenated as its string form.
                    if (propertyValue is string)
                    {
                        string tem = propertyValue as string;
                        if (tem.StartsWith(":"))
                        {
                            where += "=" + propertyValue;
                        }
                        else
                        {
                            where += "='" + tem.Replace("'", "''") + "'";
                        }
                    }
                    else if (propertyValue == null)
                    {
                        where += " IS NULL";
                    }
                    else if (propertyValue is DateTime)
                    {
                        where += "={ts'" + ((DateTime)propertyValue).ToString("yyyy-MM-dd HH:mm:ss") + "'}";
                    }
                    else
                    {
                        where += "=" + propertyValue;
                    }
                }
            }
            // The finished condition, " 1=1 " alone when Params is null, goes to the builder that
            // already holds the columns and joins.
            _selectBuilder.WHERE(where);
        }

        /// <summary>
        /// 生成默认的SQL语句
        /// </summary>
        /// <param name="persistentEntityInfo">持久类的元数据</param>
        /// <param name="Params">key为属性的名称，value为值</param>
        private void InnerGSqlBuilder(IPersistentEntityInfo persistentEntityInfo, IDictionary<string, object> Params)
        {
            // Columns and FROM come from GetSelectFrom, which aliases the table with the entity
            // name, so conditions below qualify columns with that same name.
            SelectBuilder sb = GetSelectFrom(persistentEntityInfo);
            // The base " 1=1 " again lets every condition start with " AND ".
            string where = " 1=1 ";
            if (Params != null)
            {
                foreach (var para in Params)
                {
                    string propertyName = para.Key;
                    object propertyValue = para.Value;
                    // Keys are plain property names of this entity only; dotted paths are not
                    // walked here.
                    IPropertyInfo property = persistentEntityInfo[propertyName];
                    if (property == null)
                    {
                        throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", new object[] { persistentEntityInfo.FullName, propertyName });
                    }
                    where += " AND ";
                    if (property is IPersistentPropertyInfo)
                    {
                        IPersistentPropertyInfo persTemp = property as IPersistentPropertyInfo;
                        // The condition uses the first column compiled for the current culture, so
                        // a multilingual property is compared in that culture only.
                        string[] columns = (persTemp as IPropertyExpression).CompileDataFieldExpression(SystemInfo.Instance.CurrentCultureKey);
                        where += persistentEntityInfo.Name + "." + columns[0];
                    }
                    else if (persistentEntityInfo[propertyName] is ILinkPropertyInfo)
                    {
                        ILinkPropertyInfo link = persistentEntityInfo[propertyName] as ILinkPropertyInfo;
                        where += persistentEntityInfo.Name + "." + link.ColumnName;
                    }
                    // Same value formatting as the path builder: ":"-prefixed strings are inserted
                    // as is, other strings are quoted with doubled single quotes, null becomes IS
                    // NULL, DateTime becomes a {ts'...'} literal and anything else is
                    // concatenated.
                    if (propertyValue is string)
                    {
                        string tem = propertyValue as string;
                        if (tem.StartsWith(":"))
                        {
                            where += "=" + propertyValue;
                        }
                        else
                        {
                            where += "='" + tem.Replace("'", "''") + "'";
                        }
                    }
                    else if (propertyValue == null)
                    {
                        where += " IS NULL";
                    }
                    else if (propertyValue is DateTime)
                    {
                        where += "={ts'" + ((DateTime)propertyValue).ToString("yyyy-MM-dd HH:mm:ss") + "'}";
                    }
                    else
                    {
                        where += "=" + propertyValue;
                    }
                }
            }
            // The builder is stored only after the full WHERE is set, so an exception from an
            // unknown property leaves _selectBuilder unassigned.
            sb.WHERE(where);
            _selectBuilder = sb;
        }

        /// <summary>
        /// Selects each compiled column of every persistent property, aliased with the property
        /// name, from the entity's table aliased with the entity name.
        /// </summary>
        private SelectBuilder GetSelectFrom(IPersistentEntityInfo persistentEntityInfo)
        {
            SelectBuilder sb = new SelectBuilder();
            foreach (IPersistentPropertyInfo property in persistentEntityInfo.GetAllPersistentProperties())
            {
                // Called without a culture key, so a multilingual property may give several
                // columns, each selected separately.
                string[] columns = (property as IPropertyExpression).CompileDataFieldExpression();
                foreach (string column in columns)
                {
                    StringBuilder propertyCode = new StringBuilder();
                    propertyCode.Append("(" + column + ") AS ");
                    propertyCode.Append(property.Name);
                    // For multilingual properties the alias takes the suffix of the culture the
                    // column ends with. A column Title_en then becomes "(Title_en) AS Title_en"
                    // when en is a supported key.
                    if (property.IsMultilingual)
                    {
                        foreach (string key in SystemInfo.Instance.SupportedCultureKeys)
                        {
                            // A column that ends with no supported key keeps the bare property
                            // name as its alias.
                            if (column.EndsWith("_" + key))
                            {
                                propertyCode.Append("_" + key);
                            }
                        }
                    }
                    sb.SELECT(propertyCode.ToString());
                }
            }
            // The FROM alias matches the prefix used in the WHERE conditions of the simple
            // builder.
            sb.FROM(persistentEntityInfo.Table.DbTableName + " AS " + persistentEntityInfo.Name);
            return sb;
        }

        /// <summary>
        /// Gives T_0, T_1, T_2 and so on in the order nodes receive aliases; with one root and one
        /// child, the root is T_0 and the child T_1.
        /// </summary>
        private string RandomAlia()
        {
            return "T_" + _tableCount++;
        }
        #endregion

        #region 对外提供可获取的方法
        /// <summary>
        /// 返回获得数据的SQL语句
        /// </summary>
        public string SQL()
        {
            // Renders whatever the constructor placed into the builder.
            return _selectBuilder.SQL(false, null);
        }

        /// <summary>
        /// 返回获得数据的SQL语句
        /// </summary>
        public string GSQL()
        {
            // Gives the same text as SQL().
            return this.SQL();
        }

        #endregion
    }

    /// <summary>
    /// 属性节点
    /// </summary>
    class SelectNode
    {
        /// <summary>
        /// Table alias used to qualify this node's columns and in its FROM or JOIN clause. Child
        /// joins read it through the parent link, so it must be set before GetGsql runs.
        /// </summary>
        private string _asName = "";
        /// <summary>
        ///  节点的子节点集合 key为属性的名称，value为当前节点属性名属性指向的持久类的节点
        /// </summary>
        private IDictionary<string, SelectNode> _childNodes = new Dictionary<string, SelectNode>();

        /// <summary>
        /// 节点的子节点集合 key为属性的名称，value为当前节点属性名属性指向的持久类的节点
        /// </summary>
        public IDictionary<string, SelectNode> ChildNodes
        {
            get { return _childNodes; }
            set { _childNodes = value; }
        }

        private IPersistentEntityInfo _entity;
        /// <summary>
        /// 属性元数据
        /// </summary>
        public IPersistentEntityInfo Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// 当前节点的持久属性集合key为持久属性元数据，value为持久属性值
        /// </summary>
        private IDictionary<IPersistentPropertyInfo, string> _propertys = new Dictionary<IPersistentPropertyInfo, string>();

        /// <summary>
        /// 当前节点的持久属性集合key为持久属性元数据，value为持久属性值
        /// </summary>
        public IDictionary<IPersistentPropertyInfo, string> Propertys
        {
            get { return _propertys; }
            set { _propertys = value; }
        }

        private string _parentJoinColumnName;
        /// <summary>
        /// 父节点属性关联列名
        /// </summary>
        public string ParentJoinColumnName
        {
            get { return _parentJoinColumnName; }
            set { _parentJoinColumnName = value; }
        }

        private string _currentJoinColumnName;
        /// <summary>
        /// 当前节点属性--子节点.属性关联列名
        /// </summary>
        public string CurrentJoinColumnName
        {
            get { return _currentJoinColumnName; }
            set { _currentJoinColumnName = value; }
        }

        private string _nodeName;
        /// <summary>
        /// 当前节点对应的链接属性名
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        /// <summary>
        /// Table alias of this node; the builder gives it a T_n value from RandomAlia.
        /// </summary>
        public string AsName
        {
            get { return _asName; }
            set { _asName = value; }
        }

        private SelectNode _parentNode;
        /// <summary>
        /// 父节点
        /// </summary>
        public SelectNode ParentNode
        {
            get { return _parentNode; }
            set { _parentNode = value; }
        }

        /// <summary>
        /// Writes this node's columns, then its FROM or join, then recurses into child nodes, so a
        /// parent's alias is always declared before any join that refers to it.
        /// </summary>
        internal void GetGsql(SelectBuilder sb)
        {
            // The dictionary value is the display name used as the column alias.
            foreach (var entry in this.Propertys)
            {
                // A multilingual property gives one column per supported culture key. With keys en
                // and fr, column Title and display name Label give T_0.Title_en as Label_en and
                // T_0.Title_fr as Label_fr.
                if (entry.Key.IsMultilingual )
                {
                    foreach (string key in SystemInfo.Instance.SupportedCultureKeys)
                    {
                        sb.SELECT(_asName + "." + entry.Key.ColumnName + "_" + key + " as " + entry.Value + "_" + key);
                    }
                }
                else
                {
                    sb.SELECT(_asName + "." + entry.Key.ColumnName + " as " + entry.Value);
                }
            }
            // Only the root has no parent, so it alone produces the FROM clause; every other node
            // is a LEFT OUTER JOIN.
            if (_parentNode == null)
            {
                sb.FROM(this.Entity.Table.DbTableName + " as " + _asName);
            }
            else
            {
                // Uses the join columns set from the relation type when the node was created. The
                // left join keeps parent rows that have no matching child row.
                sb.LEFT_OUTER_JOIN(this.Entity.Table.DbTableName + " as " + _asName + " on " + _parentNode.AsName + "." + _parentJoinColumnName + "=" + _asName + "." + _currentJoinColumnName);
            }
            // Children are visited in the dictionary's enumeration order, and each child's own
            // children follow it before its next sibling.
            foreach (var node in ChildNodes)
            {
                node.Value.GetGsql(sb);
            }
        }
    }
}
