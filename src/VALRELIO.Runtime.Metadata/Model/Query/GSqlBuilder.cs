/*
 * Turns a query-entity metadata definition into a GSql SELECT statement held in a SelectBuilder.
 * Each constructor resolves the query entity and at once runs InnerGsql, which fills the select
 * list, FROM source, joins (recursing into sub-joins), WHERE, GROUP BY and ORDER BY. A FROM or
 * join source that is itself a query entity is rendered as a parenthesised subquery by a recursive
 * InnerGsql call on this same instance. If any persistent source is abstract, the shared
 * haveAbstract flag makes InnerGsql return an empty SelectBuilder instead. ToGsql and ToCountGSql
 * only render the prebuilt builder; the count form wraps it in a select count(*) subquery.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /**
 * GSQL-->StrideSQL
 * GSq-------StrideSql
 * SELECT-->SELECT
 *  PROP --> EXPR
 *  EXPR --> [TABLE_ALIAS].PROP
 * FROM
 *  ENTITY --> E_TABLE
 *  ASSOCIATION --> E_RELATED_TABLE INNER JOIN R.TABLE
 * WHERE
 *  PROP --> EXPR
 *  ':CONDITION' --> ':PARAM_NAME'
 * GROUP BY
 *  PROP --> EXPR
 *  ORDER BY
 *  PROP --> EXPR
 */

    public class GSqlBuilder
    {
        private const string quotes = "";
        /// <summary>
        /// Table hint written after persistent tables in both FROM and JOIN text; the surrounding
        /// spaces keep it apart from the alias before it and the ON that may follow.
        /// </summary>
        private const string nolock = " WITH(NOLOCK) ";

        /// <summary>
        /// Written before a parameterised filter's name in WHERE; with the defaults ":" and "", a
        /// parameter named Code becomes ":Code".
        /// </summary>
        private string _parameterPrefix; //参数前缀
        private string _parameterSuffix; //参数后缀

        /// <summary>
        /// Root query entity; its IsNoLock decides the hint for every table, including tables
        /// inside nested subqueries built for other query entities.
        /// </summary>
        private IQueryEntityInfo _queryEntity; //当前查询实体
        private SelectBuilder _selectBuilder; //当前查询的GSql构造器

        /// <summary>
        /// Set by GetTableView when an abstract persistent entity is met; nothing here sets it back
        /// to false.
        /// </summary>
        bool haveAbstract;

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(GSqlBuilder));

        #region 构造函数

        /// <summary>
        /// 构造GSqlBuilder的实例
        /// </summary>
        /// <param name="queryEntity">要构造的查询实体</param>
        public GSqlBuilder(IQueryEntityInfo queryEntity, string parameterPrefix = ":", string parameterSuffix = "")
        {
            // Prefix and suffix must be stored before InnerGsql runs, because BuildWhereClause
            // reads them while writing parameterised filters.
            this._parameterPrefix = parameterPrefix;
            this._parameterSuffix = parameterSuffix;
            this._queryEntity = queryEntity;
            this._selectBuilder = InnerGsql(this._queryEntity);
        }

        /// <summary>
        /// 构造GSqlBuilder的实例
        /// </summary>
        /// <param name="entityName">查询实体元数据名称</param>
        /// <param name="paths">限制输出的列</param>
        public GSqlBuilder(string entityName, IList<string> paths, string parameterPrefix = ":", string parameterSuffix = "")
        {
            // Resolves the query entity from metadata by name; paths then limits the select list
            // to query properties with those names.
            IQueryEntityInfo queryEntity = MetadataEngineFactory.Engine.GetObject<IQueryEntityInfo>(entityName);
            this._parameterPrefix = parameterPrefix;
            this._parameterSuffix = parameterSuffix;
            this._queryEntity = queryEntity;
            // Only the top-level select list is limited by paths; nested subqueries built by
            // GetTableView pass no paths and select every visible property.
            this._selectBuilder = InnerGsql(this._queryEntity, paths);
        }

        /// <summary>
        /// 构造GSqlBuilder的实例
        /// </summary>
        /// <param name="metadataName">要构造的元数据名称</param>
        public GSqlBuilder(string metadataName, string parameterPrefix = ":", string parameterSuffix = "")
            : this(MetadataEngineFactory.Engine.GetObject<IQueryEntityInfo>(metadataName), parameterPrefix, parameterSuffix)
        {
        }
        #endregion

        /// <summary>
        /// Returns the same builder instance the constructor produced, not a copy.
        /// </summary>
        public SelectBuilder SelectBuilder
        {
            get { return this._selectBuilder; }
        }

        #region ToGSql

        /// <summary>
        /// 创建查询元数据对象的GSql
        /// </summary>
        /// <returns>GSql执行方式，不分页</returns>
        public string ToGsql()
        {
            // Renders with false as the first argument and no supplement; ToCountGSql and nested
            // subqueries pass true instead.
            return this._selectBuilder.SQL(false, null);
        }

        /// <summary>
        /// 创建查询元数据对象的GSql
        /// </summary>
        /// <param name="supplement">追加查询条件，分页等补充方式</param>
        /// <returns>GSql执行方式，不分页</returns>
        public string ToGsql(SelectBuilder.SqlSupplement supplement)
        {
            return this._selectBuilder.SQL(false, supplement);
        }
        /// <summary>
        /// 创建查询元数据对象的GSql
        /// </summary>
        /// <param name="supplement">追加查询条件，分页等补充方式</param>
        /// <returns>GSql执行方式，不分页</returns>
        public string ToCountGSql(SelectBuilder.SqlSupplement supplement = null)
        {
            // The full query, grouping and DISTINCT included, becomes a derived table named
            // tmpCountTable, so count(*) counts the rows that query would return.
            return "select count(*) from (" + this._selectBuilder.SQL(true, supplement) + ") as tmpCountTable ";
        }


        #endregion

        #region 生成GSql

        /**
         * 构造GStideSql语句
         */
        private SelectBuilder InnerGsql(IQueryEntityInfo queryEntity, IList<string> paths = null)
        {
            //**********************SQL转换开始***************************
            SelectBuilder selectBuilder = new SelectBuilder();

            // The select list is built first and is the only clause limited by paths; FROM and
            // joins follow, and both call GetTableView, which is where haveAbstract is set.
            BuildSelectClause(selectBuilder, queryEntity, paths);
            BuildFromClause(selectBuilder, queryEntity);
            BuildJoinClauses(selectBuilder, queryEntity);

            BuildWhereClause(selectBuilder, queryEntity);
            BuildGroupByClause(selectBuilder, queryEntity);
            BuildOrderByClause(selectBuilder, queryEntity);

            // Checked only after every clause is built. Because haveAbstract belongs to the
            // instance, an abstract entity found inside a nested subquery also empties each
            // enclosing query built by this instance.
            if (haveAbstract)
            {
                logger.WriteTraceLog(LogLevel.Debug, "查询实体" + queryEntity.Name + "的主实体或者关联实体有抽象实体，因此无法生成gsql");
                // The partly built builder, whose FROM text is empty for the abstract source, is
                // dropped in favour of an empty one.
                return new  SelectBuilder();
            }
            return selectBuilder;
            //**********************SQL转换结束***************************
        }

        /// <summary>
        /// Adds one select item for each compiled column of each visible query property. A
        /// multilingual property compiles to one column per culture. With cultures en and fr, a
        /// property Name over T.F_NAME yields (T.F_NAME_en) AS Name_en and (T.F_NAME_fr) AS
        /// Name_fr.
        /// </summary>
        private void BuildSelectClause(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity, IList<string> paths = null)
        {
            IQueryPropertyInfo[] queryPropInfos = queryEntity.GetAllQueryProperties();
            foreach (IQueryPropertyInfo sp in queryPropInfos)
            {
                // Filtering is by exact match against the query property Name, as List.Contains
                // does it.
                if (paths != null && !paths.Contains(sp.Name))
                {
                    continue;
                }
                if (!sp.IsVisible)//不需要显示的属性，不放在输出列表中
                {
                    continue;
                }

                string[] splitSql = sp.CompileDataFieldExpression();
                foreach (var sql in splitSql)
                {
                    StringBuilder viewTab = new StringBuilder();
                    // Aggregation is applied only when the entity supports grouping; otherwise an
                    // aggregated property is selected as a plain expression.
                    if (queryEntity.IsSupportGroup && sp.IsAggregated) //如果设置aggregation和group by true，将构建聚合条件
                    {
                        if (sp.Aggregator == Aggregator.CountDistinct)
                        {
                            // CountDistinct needs the DISTINCT keyword inside the call, so it
                            // cannot be written from the enum name the way the other aggregators
                            // are.
                            viewTab.Append("Count(DISTINCT " + sql + ") AS ");
                        }
                        else
                        {
                            // The aggregator's enum name is written as the function name, so a
                            // member named Sum produces Sum(expr) AS Column.
                            viewTab.Append(sp.Aggregator);
                            viewTab.Append("(" + sql + ") AS ");
                        }
                    }
                    else
                    {
                        viewTab.Append("(" + sql + ") AS ");
                    }

                    viewTab.Append(sp.ColumnName);
                    if (sp.IsMultilingual)
                    {
                        foreach (string culturekey in SystemInfo.Instance.SupportedCultureKeys)
                        {
                            // Copies the culture suffix of the compiled column onto the alias, so
                            // that each culture's column gets its own distinct output name.
                            if (sql.EndsWith("_" + culturekey))
                            {
                                viewTab.Append("_" + culturekey);
                            }
                        }
                    }
                    if (sp.DataType.BasicType == BasicDataType.DataDict)
                    {
                        // A data-dictionary property also selects a companion column: T.F_STATUS
                        // with column name Status adds (T.F_STATUS_K) AS Status_K.
                        viewTab.Append(",(" + sql + "_K) AS ").Append(sp.ColumnName).Append("_K");
                    }
                    // IsDistinct is applied item by item; each item goes through SELECT_DISTINCT
                    // rather than SELECT.
                    if (queryEntity.IsDistinct)
                    {
                        selectBuilder.SELECT_DISTINCT(viewTab.ToString());
                    }
                    else
                    {
                        selectBuilder.SELECT(viewTab.ToString());
                    }
                }

            }//for sps.Length
        }

        /// <summary>
        /// FROM is the main entity's table or subquery followed by the entity alias; a null alias
        /// leaves only the trailing space.
        /// </summary>
        private void BuildFromClause(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity)
        {
            IEntityInfo mainEntityInfo = queryEntity.Entity;
           
            StringBuilder viewTab = new StringBuilder();
            viewTab.Append(GetTableView(mainEntityInfo));
            viewTab.Append(" ").Append(queryEntity.EntityAlias??"");

            // Tests the root _queryEntity and not the queryEntity argument, so nested subqueries
            // follow the root's NoLock setting.
            if (mainEntityInfo is IPersistentEntityInfo && _queryEntity.IsNoLock)
            {
                viewTab.Append(nolock);
            }
            selectBuilder.FROM(viewTab.ToString());
        }

        /// <summary>
        /// Returns the padded table name for a persistent entity or a parenthesised subquery for a
        /// query entity; any other entity kind yields an empty string.
        /// </summary>
        private string GetTableView(IEntityInfo mainEntity)
        {
            string fromTable = "";
            if (mainEntity is IPersistentEntityInfo)
            {
                // The persistent entity must be a PersistentEntityInfo instance, or the casts here
                // throw InvalidCastException.
                if (((PersistentEntityInfo)mainEntity).IsAbstracted)
                {
                    // An abstract entity has no table. The flag is raised and an empty source is
                    // returned, and InnerGsql later discards the whole result.
                    haveAbstract = true;
                    return "";
                }
                if (((PersistentEntityInfo)mainEntity).Table == null)
                    throw new VALRELIOMetadataException("000014$METADATA_TABLE_IS_NULL", ((IMetadataObject)mainEntity).Name);

                fromTable = " " + ((PersistentEntityInfo)mainEntity).Table.DbTableName + " ";
            }
            else if (mainEntity is IQueryEntityInfo)
            {


                // The nested InnerGsql shares this instance's haveAbstract flag, parameter affixes
                // and root NoLock setting. It is rendered with SQL(true) and wrapped in
                // parentheses to act as a derived table.
                fromTable = " (" + InnerGsql((QueryEntityInfo)mainEntity).SQL(true) + ") ";



            }
            return fromTable;
        }

        /// <summary>
        /// Each top-level join is tied to the main entity and its alias; BuildJoinClause then
        /// recurses into sub-joins, tying each one to its parent join.
        /// </summary>
        private void BuildJoinClauses(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity)
        {
            IEntityInfo entityInfo = queryEntity.Entity;
            foreach (IJoinInfo joinInfo in queryEntity.Joins)
            {
                BuildJoinClause(selectBuilder, entityInfo, queryEntity.EntityAlias, joinInfo);
            }
        }

        private void BuildJoinClause(SelectBuilder selectBuilder, IEntityInfo entityInfo, string alias, IJoinInfo joinInfo)
        {

            StringBuilder viewTableSQL = new StringBuilder();
            // Join text is built as source, alias, optional hint, then ON followed by the
            // condition that GetJoinCondition appends into the same StringBuilder.
            viewTableSQL.Append(GetTableView(joinInfo.Entity));
            viewTableSQL.Append(" ").Append(joinInfo.JoinAlias??"");
            if (joinInfo.Entity is IPersistentEntityInfo && _queryEntity.IsNoLock)
            {
                viewTableSQL.Append(nolock);
            }

            viewTableSQL.Append(" ON ");

            GetJoinCondition(entityInfo, alias, joinInfo, viewTableSQL);




            string joinSql = viewTableSQL.ToString();
            // Any join type other than these three adds nothing to the builder. Its sub-joins are
            // still processed below.
            switch (joinInfo.JoinType)
            {
                case JoinType.InnerJoin:
                    selectBuilder.INNER_JOIN(joinSql);
                    break;
                case JoinType.LeftJoin:
                    selectBuilder.LEFT_OUTER_JOIN(joinSql);
                    break;
                case JoinType.RightJoin:
                    selectBuilder.RIGHT_OUTER_JOIN(joinSql);
                    break;
            }

            MetadataList<IJoinInfo> subJoins = joinInfo.SubJoins;
            foreach (IJoinInfo subJoin in subJoins)
            {
                 // The left side of a sub-join's condition is the parent join's entity and alias,
                 // not the main entity.
                 BuildJoinClause(selectBuilder, joinInfo.Entity, joinInfo.JoinAlias, subJoin);
            }
            
        }

        /// <summary>
        /// Collects the FullName of the entity and, recursively, of each inherited entity that also
        /// uses the parent table. An entity that does not use the parent table adds nothing, and
        /// its descendants are not visited. Example: A and its child B use the parent table but
        /// child C does not, giving [A, B].
        /// </summary>
        private List<string> GetDiscriminatorValueList(IPersistentEntityInfo entityInfo)
        {
            List<string> list = new List<string>();
            if (entityInfo.UseParentTable)
            {
                list.Add(entityInfo.FullName);
                foreach (IPersistentEntityInfo inheritedEntityInfo in entityInfo.InheritedEntities)
                {
                    var tmp = GetDiscriminatorValueList(inheritedEntityInfo);
                    list.AddRange(tmp);
                }
                
            }
            return list;
        }

        /// <summary>
        /// Writes the ON condition. For a shared-table entity it starts with a test on
        /// F_ENTITY_TYPE. Then come either the explicit join conditions, when there is no
        /// RelationPath, or a key-to-relation-column match taken from the link property that
        /// RelationPath names. The two int flags act as booleans that decide when to write AND.
        /// </summary>
        private void GetJoinCondition(IEntityInfo entityInfo, string alias, IJoinInfo joinInfo, StringBuilder builder)
        {
            int hasCondition = 0;
            int alreadyHasCondition = 0;

            if (joinInfo.Entity is IPersistentEntityInfo)
            {
                IPersistentEntityInfo pEntityInfo = joinInfo.Entity as IPersistentEntityInfo;
                if (pEntityInfo.UseParentTable)
                {
                    var list = GetDiscriminatorValueList(pEntityInfo);
                    // UseParentTable is true here, so the list holds at least this entity's
                    // FullName. The IN branch therefore always has two or more values, e.g.
                    // J.F_ENTITY_TYPE in ('A','B').
                    if (list.Count==1)
                    {
                        builder.Append(joinInfo.JoinAlias + ".F_ENTITY_TYPE").Append("=").Append("'" + list[0] + "' ");
                    }
                    else
                    {
                        string tmp = "";
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (i>0)
                            {
                                tmp += ",";
                            }
                            tmp += "'" + list[i] + "'";
                        }
                        builder.Append(joinInfo.JoinAlias + ".F_ENTITY_TYPE").Append(" in (").Append(tmp).Append(")");
                    }
                    hasCondition = 1;
                    
                }
            }

            // With no RelationPath the listed conditions are used; if there are none and no
            // discriminator, nothing is written after ON.
            if (string.IsNullOrEmpty(joinInfo.RelationPath))
            {

                MetadataList<IJoinCondition> joinConditions = joinInfo.JoinConditions;
                for (int i = 0; i < joinConditions.Count; i++)
                {
                    // Writes AND before every condition except the first one, when no
                    // discriminator test came before it.
                    if (hasCondition == 1 || alreadyHasCondition == 1)
                    {
                        builder.Append(" AND ");
                    }

                    // The left name is looked up on the parent-side entity and the right name on
                    // the joined entity; a multilingual property on either side throws.
                    IPropertyInfo left = entityInfo[joinConditions[i].LeftPropertyName];
                    IPropertyInfo right = joinInfo.Entity[joinConditions[i].RightPropertyName];
                    if (entityInfo[joinConditions[i].LeftPropertyName].IsMultilingual)
                    {
                        throw new VALRELIOMetadataException("000002$JOIN_CONDITION_NOT_SUPPORT_MULTILINGUAL", joinConditions[i].LeftPropertyName);
                    }
                    if (right.IsMultilingual)
                    {
                        throw new VALRELIOMetadataException("000002$JOIN_CONDITION_NOT_SUPPORT_MULTILINGUAL", joinConditions[i].RightPropertyName);
                    }

                    // Writes e.g. T.F_ID = J.F_ORDER_ID, with the operator text taken from
                    // ConvertJoinOperator.
                    builder.Append(alias + "." + GetJoinColumn(left));
                    builder.Append(ConvertJoinOperator.ToGSqlString(joinConditions[i].Operator));
                    builder.Append(joinInfo.JoinAlias + "." + GetJoinColumn(right));
                    alreadyHasCondition = 1;
                }
                // Returns so that explicit conditions and relation-path matching never both apply.
                return;
            }//if string.IsNullOrEmpty(joinInfo.RelationPath

            //以下是关系路径不空的情况

            ILinkPropertyInfo linkProp = entityInfo[joinInfo.RelationPath] as ILinkPropertyInfo;
            // RelationPath must name a link property on the left entity; a property of any other
            // kind also ends here, because the as cast yields null.
            if (linkProp == null)
            {
                throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", entityInfo.Name, joinInfo.RelationPath);
            }
            // Only the discriminator flag matters here, since alreadyHasCondition is set only in
            // the explicit-condition branch.
            if (hasCondition == 1)
            {
                builder.Append(" AND ");
            }
            // The key and relation columns swap sides with IsSource. OneToOne or OneToMany as
            // source gives T.key = J.relationColumn, and otherwise T.relationColumn = J.key.
            // ManyToOne is the reverse of these. Other relation types write no comparison.
            switch (linkProp.Relation.RelationType)
            {
                case RelationType.OneToOne:
                case RelationType.OneToMany:
                    if (linkProp.IsSource)
                    {
                        IPersistentPropertyInfo left = entityInfo[entityInfo.EntityKey.PropertyName] as IPersistentPropertyInfo;
                        if (left == null)
                            throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", entityInfo.Name, entityInfo.EntityKey.PropertyName);

                        builder.Append(alias + "." + left.ColumnName);
                        builder.Append(" = ");
                        builder.Append(joinInfo.JoinAlias + "." + linkProp.Relation.ColumnName);
                    }
                    else
                    {
                        IPersistentPropertyInfo right = joinInfo.Entity[joinInfo.Entity.EntityKey.PropertyName] as IPersistentPropertyInfo;

                        if (right == null)
                            throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", joinInfo.Entity.Name, joinInfo.Entity.EntityKey.PropertyName);

                        builder.Append(alias + "." + linkProp.Relation.ColumnName);
                        builder.Append(" = ");
                        builder.Append(joinInfo.JoinAlias + "." + right.ColumnName);
                    }
                    break;
                case RelationType.ManyToOne:
                    if (linkProp.IsSource)
                    {
                        IPersistentPropertyInfo right = joinInfo.Entity[joinInfo.Entity.EntityKey.PropertyName] as IPersistentPropertyInfo;
                        if (right == null)
                            throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", joinInfo.Entity.Name, joinInfo.Entity.EntityKey.PropertyName);

                        builder.Append(alias + "." + linkProp.Relation.ColumnName);
                        builder.Append(" = ");
                        builder.Append(joinInfo.JoinAlias + "." + right.ColumnName);
                    }
                    else
                    {
                        IPersistentPropertyInfo left = entityInfo[entityInfo.EntityKey.PropertyName] as IPersistentPropertyInfo;

                        if (left == null)
                            throw new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", entityInfo.Name, entityInfo.EntityKey.PropertyName);

                        builder.Append(alias + "." + left.ColumnName);
                        builder.Append(" = ");
                        builder.Append(joinInfo.JoinAlias + "." + linkProp.Relation.ColumnName);
                    }
                    break;
            }
        }

        /// <summary>
        /// The checks run in order and a later match overwrites an earlier one. A link property
        /// gives its relation column, a persistent property its first compiled field, and a query
        /// property its Name; anything else gives an empty string.
        /// </summary>
        private string GetJoinColumn(IPropertyInfo property)
        {
            string fieldName = "";
            if (property is IQueryPropertyInfo)
            {
                fieldName = ((IQueryPropertyInfo)property).Name;
            }
            if (property is IPersistentPropertyInfo)
            {
                fieldName = ((IPersistentPropertyInfo)property).CompileDataFieldExpression()[0];
            }
            if (property is ILinkPropertyInfo)
            {
                fieldName = ((ILinkPropertyInfo)property).Relation.ColumnName;
            }

            return fieldName;
        }

        /// <summary>
        /// Starts with 1=1, then adds the discriminator test for a shared-table main entity, then
        /// the filters. Filters are either separate WHERE items or substituted into
        /// FilterExpression.
        /// </summary>
        private void BuildWhereClause(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity)
        {
            // Keeps at least one condition in WHERE even when there are no filters and no
            // discriminator.
            selectBuilder.WHERE("1=1");

            string expression = queryEntity.FilterExpression;

            //如果当前还是物理实体并且使用父表，则需要加上鉴别器
            if (queryEntity.Entity is IPersistentEntityInfo)
            {
                IPersistentEntityInfo pEntityInfo = queryEntity.Entity as IPersistentEntityInfo;
                if (pEntityInfo.UseParentTable)
                {
                    var list = GetDiscriminatorValueList(pEntityInfo);
                    if (list.Count == 1)
                    {
                        // Uses pEntityInfo.FullName, which equals list[0] because the list starts
                        // with this entity.
                        selectBuilder.WHERE(queryEntity.EntityAlias + ".F_ENTITY_TYPE='" + pEntityInfo.FullName + "'");
                    }
                    else
                    {
                        string tmp = "";
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (i > 0)
                            {
                                tmp += ",";
                            }
                            tmp += "'" + list[i] + "'";
                        }
                        selectBuilder.WHERE(queryEntity.EntityAlias + ".F_ENTITY_TYPE in (" + tmp + ")");
                    }
                    
                }
            }


            // Each filter becomes "expr op value". The value is a literal from ConvertToType for a
            // fixed filter, prefix+name+suffix for a parameterised filter, or another property's
            // first compiled column for a property filter. IsNull and IsNotNull take no value.
            MetadataList<IFilterInfo> filters = queryEntity.Filters;
            for (int i = 0; i < filters.Count; i++)
            {

                IFilterInfo filter = filters[i];

                // Only the first compiled column is used, so for a multilingual property the
                // filter applies to the first supported culture's column alone.
                IQueryPropertyInfo queryProperty = queryEntity.Properties[filter.QueryPropertyName] as IQueryPropertyInfo;

                var sb = new StringBuilder();
                sb.Append(queryProperty.CompileDataFieldExpression()[0]).Append(" ").Append(ConvertOperator.ToGSqlString(filter.Operator)).Append(" ");

                if (filter.Operator != Operator.IsNotNull && filter.Operator != Operator.IsNull)
                {
                    if (filter is FixedFilterInfo)
                    {
                        var fixedFilterInfo = filter as FixedFilterInfo;
                        sb.Append(ConvertToType(fixedFilterInfo.CompareValue, queryProperty.DataType));
                    }
                    else if (filter is ParameteredFilterInfo)
                    {
                        var parameteredFilterInfo = filter as ParameteredFilterInfo;
                        sb.Append(_parameterPrefix).Append(parameteredFilterInfo.ParameterName).Append(_parameterSuffix);
                    }
                    else if (filter is PropertyFilterInfo)
                    {
                        var propertyFilterInfo = filter as PropertyFilterInfo;
                        var comparedQueryProperty = queryEntity.Properties[propertyFilterInfo.ComparePropertyName] as IQueryPropertyInfo;
                        sb.Append(comparedQueryProperty.CompileDataFieldExpression()[0]);
                    }
                }

                //queryEntity.FilterExpression = ((#0 And #1), Or #2)#

                string filterStr = sb.ToString();
                // Without FilterExpression, each filter is added as its own WHERE item.
                if (string.IsNullOrWhiteSpace(expression))
                {
                    selectBuilder.WHERE(filterStr);//多个where条件之间默认为 AND
                }
                else
                {
                    // Replaces the #i placeholders in FilterExpression. With "(#0 AND #1) OR #10",
                    // the (?!\d) lookahead keeps #1 from matching inside #10. The lambda form
                    // inserts filterStr literally, so a $ in a value is not read as a substitution
                    // token.
                    expression = Regex.Replace(expression, "#" + i + @"(?!\d)", m => filterStr);
                }

            }

            // The substituted expression goes in as one WHERE item. Filters it never mentions are
            // left out, and placeholders with no matching filter stay as literal text.
            if (!string.IsNullOrWhiteSpace(expression))
            {
                selectBuilder.WHERE(expression);
            }

        }

        /// <summary>
        /// Runs only for grouping entities. Each compiled column of a visible, non-aggregated
        /// property is grouped. An aggregated or hidden property is grouped only when a sort names
        /// it, once for each matching sort entry.
        /// </summary>
        private void BuildGroupByClause(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity)
        {

            if (!queryEntity.IsSupportGroup) //不支持group by  不用把group by构造到gsql里
            {
                return;
            }

            IQueryPropertyInfo[] queryProps = queryEntity.GetAllQueryProperties();
            foreach (IQueryPropertyInfo p in queryProps)
            {
                string[] splitSql = p.CompileDataFieldExpression();
                if (p.IsAggregated || !p.IsVisible)  //聚合的或不显示的
                {
                    MetadataList<ISortInfo> sorts = queryEntity.Sorts;

                    foreach (ISortInfo sortInfo in sorts)
                    {
                        if (sortInfo.QueryPropertyName == p.Name) //排序
                        {
                            foreach (var sql in splitSql)
                            {
                                selectBuilder.GROUP_BY(sql);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < splitSql.Length; i++)
                    {
                        if (!p.IsAggregated)         //IsAggregated 为真时，省去了构造Group By ，否则构造Group By
                        {
                            selectBuilder.GROUP_BY(splitSql[i]);
                        }
                    }
                }

            }//for qprop

        }

        /// <summary>
        /// Each sort expands to one ORDER BY item per compiled column, with the string form of
        /// Direction appended, e.g. T.F_NAME_en ASC, T.F_NAME_fr ASC for a multilingual property.
        /// </summary>
        private void BuildOrderByClause(SelectBuilder selectBuilder, IQueryEntityInfo queryEntity)
        {
            MetadataList<ISortInfo> sorts = queryEntity.Sorts;
            foreach (ISortInfo sortInfo in sorts)
            {
                IQueryPropertyInfo property =
                    (IQueryPropertyInfo)queryEntity.Properties[sortInfo.QueryPropertyName];
                string[] splitSql = ((IPropertyExpression)property).CompileDataFieldExpression();
                foreach (string sql in splitSql)
                {
                    selectBuilder.ORDER_BY(sql + " " + sortInfo.Direction);
                }
            }
        }

        /// <summary>
        /// Formats a fixed filter's value as a SQL literal for the property's basic type; any type
        /// not listed throws NotSupportedException.
        /// </summary>
        private string ConvertToType(string compareValue, DataType dataType)
        {
            
            // Builds an escape of the form {fmt'...'}; only the "ts" format, date and time to the
            // second, is used below.
            Func<DateTime, string, string> ToDateTimeString = (dt,format) =>
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("{").Append(format).Append('\'');
                switch (format)
                {
                    case "t":// gsql中的 time
                        sb.Append(dt.ToString("HH:mm:ss"));
                        break;
                    case "ts":
                        sb.Append(dt.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case "tm":
                        sb.Append(dt.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        break;
                }
                sb.Append("'}");
                return sb.ToString();
            };

            switch (dataType.BasicType)
            {
                case BasicDataType.Integer:
                case BasicDataType.Long:
                case BasicDataType.Decimal:
                case BasicDataType.Double:
                    // Numeric values are inserted verbatim, without being parsed.
                    return compareValue;
                case BasicDataType.Boolean:
                    // Convert.ToBoolean accepts "True" or "False" in any case; other text throws
                    // FormatException.
                    return Convert.ToBoolean(compareValue) ? "1" : "0";
                case BasicDataType.Char:
                case BasicDataType.String:
                // Single quotes are doubled inside the literal, so O'Neil becomes 'O''Neil'.
                case BasicDataType.VALRELIOEnum:
                    //针对字符串中有单引号的情况做特殊处理
                    return "'" + compareValue.Replace("'", "''") + "'";

                case BasicDataType.DateTime:
                    // Convert.ToDateTime parses the text using the current culture before it is
                    // formatted.
                    return ToDateTimeString(Convert.ToDateTime(compareValue), "ts");
            }

            throw new NotSupportedException();

        }
        #endregion




    }
}
