/*
 * Builds SQL DDL text for one table described by metadata: CREATE TABLE, primary key, foreign
 * keys, indexes, and guarded drops. When culture keys exist, a multilingual column becomes one
 * physical column per supported culture key ("Title" with keys zh and en gives Title_zh and
 * Title_en). An index that holds such a column becomes one index per key. GetAllColumn is shared
 * by CreateColumn and CreatePK, and CreatePK re-opens its closing parenthesis to insert the key
 * constraint. Drop statements wrap each DROP in an IF EXISTS_OBJECT ... THEN ... END; block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Core;
using Model_Table = VALRELIO.Runtime.Metadata.Model.Table;
using System.Collections;
namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    public class GSqlBuilder : AbstractGSqlBuiler
    {
        /// <summary>
        /// Shared, process-wide settings; SupportedCultureKeys is read on each call and drives
        /// every multilingual expansion below.
        /// </summary>
        private static SystemInfo si = SystemInfo.Instance;
        public GSqlBuilder(IDataTableInfo o)
            : base(o)
        {

        }

        /// <summary>
        /// Yields the CREATE TABLE statement without key constraints; a table with no columns
        /// yields only the newline.
        /// </summary>
        public override string CreateColumn()
        {
            StringBuilder column = GetAllColumn();
            column.Append(NEWLINE);
            return column.ToString();
        }

        /// <summary>
        /// 创建外键
        /// </summary>
        public override string CreateFK()
        {
            // Emits one ALTER TABLE ... ADD CONSTRAINT statement per foreign key, each followed by
            // a blank line; the foreach cast needs every entry to be the concrete ForeignKeyInfo
            // class.
            StringBuilder fk = new StringBuilder();
            //获取外键容器
            MetadataList<IForeignKeyInfo> foreignKeys = _dataTable.ForeignKeys;
            //遍历外键容器
            foreach (Model_Table.ForeignKeyInfo foreignKeyInfo in foreignKeys)
            {
                fk.Append(GetForeignKey(foreignKeyInfo));
                fk.Append(NEWLINE);
            }
            return fk.ToString();
        }

        private StringBuilder GetForeignKey(Model_Table.ForeignKeyInfo foreignKeyInfo)
        {
            StringBuilder fk = new StringBuilder();
            if (foreignKeyInfo != null)
            {
                // index tracks the position so that a comma follows every column but the last;
                // with columns a, b and c, index goes 1, 2, 3 and the lists become "a,b,c".
                int cols = foreignKeyInfo.Columns.Count;
                int index = 1;
                StringBuilder columns = new StringBuilder();
                StringBuilder refColumns = new StringBuilder();
                //获取数据库映射
                foreach (Model_Table.ColumnMapInfo columnMapInfo in foreignKeyInfo.Columns)
                {
                    //列名
                    columns.Append(columnMapInfo.ColumnName);
                    //引用列名
                    refColumns.Append(columnMapInfo.RefColumnName);
                    if (cols > 1 && index != cols)
                    {
                        columns.Append(",");
                        refColumns.Append(",");
                        index++;
                    }
                }
                // Shape: ALTER TABLE T / ADD CONSTRAINT FK_X FOREIGN KEY / (a,b) REFERENCES
                // M(x,y); where the slashes are NEWLINEs.
                fk.Append(ALTER);
                fk.Append(" ");
                fk.Append(TABLE);
                fk.Append(" ");
                fk.Append(_dataTable.DbTableName);
                fk.Append(NEWLINE);
                fk.Append(ADD);
                fk.Append(" ");
                fk.Append(CONSTRAINT);
                fk.Append(" ");
                fk.Append(foreignKeyInfo.Name);
                fk.Append(" ");
                fk.Append(FOREIGN_KEY);
                fk.Append(" ");
                fk.Append(NEWLINE);
                fk.Append("(");
                fk.Append(columns);
                fk.Append(")");
                fk.Append(" ");
                fk.Append(REFERENCES);
                fk.Append(" ");
                string masterTableName = string.Empty;
                // Without a resolved master table object, the name is the text after the last dot:
                // "Sales.Order" gives "Order", and a name with no dot is kept whole since
                // LastIndexOf returns -1.
                bool hasMasterTable = foreignKeyInfo.MasterTable != null;
                if (hasMasterTable)
                {
                    masterTableName = foreignKeyInfo.MasterTable.DbTableName;
                }
                else
                {
                    masterTableName = foreignKeyInfo.MasterTableName.Substring(foreignKeyInfo.MasterTableName.LastIndexOf(".") + 1);
                }
                fk.Append(masterTableName);
                fk.Append("(");
                fk.Append(refColumns);
                fk.Append(")");
                fk.Append(";");
                fk.Append(NEWLINE);
            }
            return fk;
        }

        /// <summary>
        /// 创建索引
        /// </summary>
        public override string CreateIndex()
        {
            StringBuilder index = new StringBuilder();
            //获取索引容器
            MetadataList<IIndexInfo> indexInfos = _dataTable.Indexes;
            // The index named "PK_" plus the logical table Name (not DbTableName) is skipped as
            // the primary key index; a trailing newline is added only if some index was written.
            if (indexInfos.Count > 0)
            {
                foreach (Model_Table.IndexInfo indexInfo in indexInfos)
                {
                    if (!indexInfo.Name.Equals("PK_" + _dataTable.Name))
                    {
                        index.Append(GetIndexs(indexInfo));
                    }
                }
                if (index.Length > 0)
                {
                    index.Append(NEWLINE);
                }
            }
            return index.ToString();
        }

        private StringBuilder GetIndexs(Model_Table.IndexInfo indexInfo)
        {
            StringBuilder index = new StringBuilder();

            if (indexInfo != null)
            {
                //object to array
                ISortedColumnInfo[] sortedArray = indexInfo.Columns.ToArray();
                // Sorting by OrderNo fixes the column order in the SQL regardless of list order.
                IComparer cp = new MyComparerClass();
                //sort array
                Array.Sort(sortedArray, cp);
                // Only an index holding a multilingual column is split per culture key, and only
                // when keys exist.
                bool isMulti = IndexHasMulti(indexInfo);
                if (isMulti)
                {
                    string[] keys = si.SupportedCultureKeys;
                    if (keys.Length > 0)
                    {
                        //多语种的，每个字段创建一个
                        for (int i = 0; i < keys.Length; i++)
                        {
                            PrivateCreateIndex(indexInfo, ref index, sortedArray, keys[i], i);
                        }
                    }
                    else
                    {
                        //创建一个
                        PrivateCreateIndex(indexInfo, ref index, sortedArray);
                    }
                }
                else
                {
                    //创建一个
                    PrivateCreateIndex(indexInfo, ref index, sortedArray);
                }
            }
            return index;
        }

        /// <summary>
        /// 创建索引
        /// </summary>
        private void PrivateCreateIndex(Model_Table.IndexInfo indexInfo, ref StringBuilder sb, ISortedColumnInfo[] sortedArray, string l = null, int i = -1)
        {
            //创建一个
            bool hasMulit = false;
            //CREATE [ UNIQUE ] INDEX index_name
            //ON table_name (col_name [ ASC | DESC ] [,… n])
            //创建索引
            sb.Append(CREATE);
            sb.Append(" ");
            //是否创建UNQUED
            if (indexInfo.IsUniqued)
            {
                sb.Append(UNIQUE);
                sb.Append(" ");
            }
            sb.Append(INDEX);
            sb.Append(" ");
            // For a per-culture index, the last two characters of the name are replaced by "_" and
            // the culture position i: "IX_TITLE01" with i=1 gives "IX_TITLE_1". Names of two
            // characters or fewer keep the whole name plus "_" and i. The suffix is the position,
            // not the key.
            int indexLength;
            string name;
            if (i != -1) //如果序号不为-1 ，则表示是国际化字段
            {
                indexLength = indexInfo.Name.Length;
                if (indexLength > 2)
                {
                    name = indexInfo.Name.Substring(0, indexInfo.Name.Length - 2);
                    sb.Append(name + "_" + i);
                }
                else
                {
                    sb.Append(indexInfo.Name + "_" + i);
                }
            }
            else
            {
                sb.Append(indexInfo.Name);
            }
            sb.Append(" ");
            sb.Append(ON);
            sb.Append(" ");
            sb.Append(_dataTable.DbTableName);
            sb.Append(" ");
            sb.Append("(");
            //利用array进行遍历，取指定列，并判断是否是国际化列
            SortedColumnInfo sc;
            // Each column adds "name ASC," or "name DESC,". A multilingual column takes "_" plus
            // the key when l is given, so Title with key "en" gives "Title_en ASC,". Columns whose
            // info is null use the plain name.
            foreach (ISortedColumnInfo isc in sortedArray)
            {

                // Each entry must be the concrete SortedColumnInfo class for this cast.
                sc = (SortedColumnInfo)isc;
                //如果拥有国际图字段
                if (sc.GetColumnInfo() != null && sc.GetColumnInfo().IsMultilingual)
                {
                    //国际化字段
                    if (l != null)
                    {
                        sb.Append(sc.ColumnName + "_" + l);
                    }
                    else
                    {
                        sb.Append(sc.ColumnName);
                    }

                    sb.Append(" ");
                    sb.Append(sc.IsAsc ? ASC : DESC);
                    sb.Append(",");
                    hasMulit = true;
                }
                else
                {
                    sb.Append(sc.ColumnName);
                    sb.Append(" ");
                    sb.Append(sc.IsAsc ? ASC : DESC);
                    sb.Append(",");
                    hasMulit = true;
                }
            }
            // hasMulit is set by every column, so it only means at least one column was written,
            // and the trailing comma is removed only then.
            if (hasMulit)
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }
            sb.Append(")");
            sb.Append(";");
            sb.Append(NEWLINE);
        }

        /// <summary>
        /// 索引中是否存在国际化字段
        /// </summary>
        private bool IndexHasMulti(Model_Table.IIndexInfo indexInfo)
        {
            // Order does not change this answer, since it returns true as soon as any multilingual
            // column is found.
            ISortedColumnInfo[] sortedArray = indexInfo.Columns.ToArray();
            IComparer cp = new MyComparerClass();
            //sort array
            Array.Sort(sortedArray, cp);

            IDataColumnInfo columnInfo = null;
            bool isMulti = false;

            //利用array进行遍历，取指定列，并判断是否是国际化列
            SortedColumnInfo sc;
            foreach (ISortedColumnInfo isc in sortedArray)
            {
                sc = (SortedColumnInfo)isc;
                //获取列
                columnInfo = sc.GetColumnInfo();
                if (columnInfo != null && columnInfo.IsMultilingual)
                {
                    isMulti = true;
                    break;
                }
            }
            return isMulti;
        }

        /// <summary>
        /// 创建主键
        /// </summary>
        public override string CreatePK()
        {
            // The result holds the whole CREATE TABLE text with the key constraint inside it, not
            // only the constraint.
            StringBuilder pk = new StringBuilder();
            //获取主键
            IPrimaryKeyInfo primaryKeyInfo = _dataTable.PrimaryKey;
            pk.Append(GetPrimaryKey(primaryKeyInfo).ToString());
            pk.Append(NEWLINE);
            return pk.ToString();
        }

        private StringBuilder GetPrimaryKey(IPrimaryKeyInfo keyInfo)
        {
            // Trace: "CREATE TABLE T (a INT ,\nb INT );" loses its last ")" and what follows, then
            // gains ",\nCONSTRAINT PK_T PRIMARY KEY (a ASC,b ASC) );". With no columns the text is
            // empty and SubstringBeforeLast throws; a null keyInfo returns plain CREATE TABLE
            // text.
            StringBuilder primaryKeySb = GetAllColumn();
            if (keyInfo != null)
            {
                primaryKeySb = SubstringBeforeLast(primaryKeySb, ")");
                primaryKeySb.Append(",");
                primaryKeySb.Append(NEWLINE);
                primaryKeySb.Append(CONSTRAINT);
                primaryKeySb.Append(" ");
                primaryKeySb.Append(keyInfo.Name);
                primaryKeySb.Append(" ");
                primaryKeySb.Append(PRIMARY_KEY);
                primaryKeySb.Append(" ");
                primaryKeySb.Append("(");
                foreach (SortedColumnInfo p in keyInfo.Columns)
                {
                    primaryKeySb.Append(p.ColumnName);
                    primaryKeySb.Append(" ");
                    primaryKeySb.Append(p.IsAsc ? ASC : DESC);
                    primaryKeySb.Append(",");
                }
                // Drops the comma after the last key column.
                primaryKeySb = SubstringBeforeLast(primaryKeySb, ",");
                primaryKeySb.Append(")");
                primaryKeySb.Append(" ");
                // Puts back the table's closing parenthesis that was cut off above.
                primaryKeySb.Append(")");//减去表名那个括号
                primaryKeySb.Append(";");
                primaryKeySb.Append(NEWLINE);
            }
            return primaryKeySb;
        }

        /// <summary>
        /// Each column definition is followed by ",NEWLINE", and the last of these is cut at the
        /// end. Each definition itself ends with a space, as in "Name NVARCHAR(50) NOT NULL ".
        /// </summary>
        private StringBuilder GetAllColumn()
        {
            //定义全局StringBuilder
            StringBuilder sb = new StringBuilder();
            //定义局部StringBuilder
            StringBuilder sbColumn = new StringBuilder();
            //获取数据库列容器
            MetadataList<IDataColumnInfo> infoList = _dataTable.Columns;
            // A null or empty column list returns an empty builder.
            if (infoList != null && infoList.Count > 0)
            {
                sbColumn.Append("CREATE TABLE " + _dataTable.DbTableName + " ");
                sbColumn.Append("(");
                //遍历所有的列
                foreach (Model.Table.IDataColumnInfo columnInfo in infoList)
                {
                    // The metadata Name becomes the physical column name, plus a culture suffix
                    // for multilingual columns.
                    string name = ((Model.IMetadataObject)columnInfo).Name;
                    if (columnInfo.IsMultilingual)
                    {
                        string cname = name;
                        string[] keys = si.SupportedCultureKeys;
                        // With no culture keys, a multilingual column falls back to one column
                        // with the plain name.
                        if (keys.Length > 0)
                        {
                            for (int i = 0; i < keys.Length; i++)
                            {
                                cname = name + "_" + keys[i];
                                sbColumn.Append(Columns(columnInfo, cname));
                                sbColumn.Append(",");
                                sbColumn.Append(NEWLINE);
                            }
                        }
                        else
                        {
                            sbColumn.Append(Columns(columnInfo, name));
                            sbColumn.Append(",");
                            sbColumn.Append(NEWLINE);
                        }
                    }
                    else
                    {
                        sbColumn.Append(Columns(columnInfo, name));
                        sbColumn.Append(",");
                        sbColumn.Append(NEWLINE);
                    }
                }

                sb = SubstringBeforeLast(sbColumn, ",");
                sb.Append(")");
                sb.Append(";");
            }
            return sb;
        }

        private StringBuilder Columns(IDataColumnInfo columnInfo, string name)
        {
            StringBuilder sb = new StringBuilder();
            if (columnInfo != null)
            {
                sb.Append(name);
                sb.Append(" ");
                // 拼Database Column类型
                sb.Append(DBTypeUtil.GetDBType(columnInfo));
                sb.Append(" ");
                if (!columnInfo.IsNullable)
                {
                    sb.Append(NOT);
                    sb.Append(" ");
                    sb.Append(NULL);
                    sb.Append(" ");
                }
                // DefaultValue is written verbatim, so it must already be valid SQL, such as a
                // quoted literal.
                if (!string.IsNullOrEmpty(columnInfo.DefaultValue))
                {
                    sb.Append(DEFAULT);
                    sb.Append(" ");
                    sb.Append(columnInfo.DefaultValue);
                    sb.Append(" ");
                }
            }
            return sb;
        }

        /// <summary>
        /// Index drops come first, each guarded by an EXISTS_OBJECT check of type 'I' on this
        /// table, and the table drop with type 'U' comes last.
        /// </summary>
        public override string DropTable()
        {
            StringBuilder dropTableSql = new StringBuilder();
            foreach (Model.Table.IndexInfo ifo in _dataTable.Indexes)
            {
                //跳过主键索引
                if (!ifo.Name.Equals("PK_" + _dataTable.Name))
                {
                    bool isMulti = IndexHasMulti((IIndexInfo)ifo);
                    if (isMulti)
                    {
                        string[] keys = si.SupportedCultureKeys;
                        if (keys.Length > 0)
                        {
                            // For names longer than two characters this builds the same
                            // per-culture names as PrivateCreateIndex: the name minus two
                            // characters, then "_" and the position.
                            var indexName = ifo.Name;
                            if (!string.IsNullOrEmpty(indexName) && indexName.Length > 2)
                                indexName = indexName.Substring(0, indexName.Length - 2) + "_";
                            for (int i = 0; i < keys.Length; i++)
                            {
                                dropTableSql.AppendLine(string.Format("IF EXISTS_OBJECT('{0}', 'I', '{1}') = TRUE THEN", indexName + i, _dataTable.DbTableName));
                                dropTableSql.Append(" ");
                                dropTableSql.Append(" ");
                                dropTableSql.Append(DROP);
                                dropTableSql.Append(" ");
                                dropTableSql.Append(INDEX);
                                dropTableSql.Append(" ");
                                dropTableSql.Append(indexName + i);
                                dropTableSql.Append(" ");
                                dropTableSql.Append(ON);
                                dropTableSql.Append(" ");
                                dropTableSql.Append(_dataTable.DbTableName);
                                dropTableSql.Append(";");
                                dropTableSql.Append(NEWLINE);
                                dropTableSql.AppendLine("END;");
                            }
                        }
                    }
                    else
                    {
                        dropTableSql.AppendLine(string.Format("IF EXISTS_OBJECT('{0}', 'I', '{1}') = TRUE THEN", ifo.Name, _dataTable.DbTableName));
                        dropTableSql.Append(" ");
                        dropTableSql.Append(" ");
                        dropTableSql.Append(DROP);
                        dropTableSql.Append(" ");
                        dropTableSql.Append(INDEX);
                        dropTableSql.Append(" ");
                        dropTableSql.Append(ifo.Name);
                        dropTableSql.Append(" ");
                        dropTableSql.Append(ON);
                        dropTableSql.Append(" ");
                        dropTableSql.Append(_dataTable.DbTableName);
                        dropTableSql.Append(";");
                        dropTableSql.Append(NEWLINE);
                        dropTableSql.AppendLine("END;");
                    }
                }
            }
            //生成删除表的SQL
            dropTableSql.AppendLine(string.Format("IF EXISTS_OBJECT('{0}', 'U') = TRUE THEN", _dataTable.DbTableName));
            dropTableSql.Append(" ");
            dropTableSql.Append(" ");
            dropTableSql.Append(DROP);
            dropTableSql.Append(" ");
            dropTableSql.Append(TABLE);
            dropTableSql.Append(" ");
            dropTableSql.Append(_dataTable.DbTableName);
            dropTableSql.Append(";");
            dropTableSql.Append(NEWLINE);
            dropTableSql.AppendLine("END;");

            return dropTableSql.ToString();
        }

        /// <summary>
        /// Each foreign key is dropped inside its own guarded block with blank lines around it; the
        /// 'F' check is by constraint name alone, with no table given.
        /// </summary>
        public override string DropFK()
        {
            StringBuilder dropFkSql = new StringBuilder();
            foreach (ForeignKeyInfo fkInfo in _dataTable.ForeignKeys)
            {
                dropFkSql.Append(NEWLINE);
                dropFkSql.AppendLine(string.Format("IF EXISTS_OBJECT('{0}', 'F') = TRUE THEN", fkInfo.Name));
                dropFkSql.Append(" ");
                dropFkSql.Append(" ");
                dropFkSql.Append(ALTER);
                dropFkSql.Append(" ");
                dropFkSql.Append(TABLE);
                dropFkSql.Append(" ");
                dropFkSql.Append(_dataTable.DbTableName);
                dropFkSql.Append(" ");
                dropFkSql.Append(DROP);
                dropFkSql.Append(" ");
                dropFkSql.Append(CONSTRAINT);
                dropFkSql.Append(" ");
                dropFkSql.Append(fkInfo.Name);
                dropFkSql.Append(";");
                dropFkSql.Append(NEWLINE);
                dropFkSql.AppendLine("END;");
                dropFkSql.Append(NEWLINE);
            }
            return dropFkSql.ToString();
        }

        /// <summary>
        /// Returns a new builder with all text before the last occurrence of inde; "a,b,\n" with
        /// "," gives "a,b". If inde is absent, LastIndexOf is -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private StringBuilder SubstringBeforeLast(StringBuilder str, string inde)
        {
            return new StringBuilder(str.ToString().Substring(0, str.ToString().LastIndexOf(inde)));
        }
    }

    /// <summary>
    /// Orders sorted columns by ascending OrderNo. For OrderNo 3 against 1 it returns 2, a positive
    /// value, so 3 sorts after 1; an argument that is not an ISortedColumnInfo becomes null and
    /// throws on access.
    /// </summary>
    public class MyComparerClass : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object x, object y)
        {
            return (x as Model_Table.ISortedColumnInfo).OrderNo - (y as Model_Table.ISortedColumnInfo).OrderNo;
        }
    }
}
