/*
 * Turns one named-SQL metadata object into the code fragments that a generator template splices
 * into a generated helper class: class and namespace names, an XML doc comment, a parameter list,
 * a statement id, a block of dictionary entries, a return type and a return statement. Each public
 * method takes one statement from StatementInfos and returns a string; none of them writes state.
 * The fragments are meant to match one another: GetParameters names the arguments that
 * GetAddDictionary puts into `dict`, and GetSelectReturnResult uses the same type that
 * GetResultType declares. Complex result types that are not RuntimeClass are moved into the
 * Entities sub-namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using System.Security;
using System.Xml.Schema;
using System.Globalization;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
    /// <summary>
    /// Holds the named-SQL metadata and its statement list, and builds each code fragment on demand
    /// from them.
    /// </summary>
    internal class NamedSqlGeneratorHelper : GeneratorHelper
    {
        //生成目录
        public const string NAMEDSQL_CODE_FOLDER = "Utils"; 
        /// <summary>
        /// Folder and namespace segment that ClassNameSpace, RefClassNameSpace and the type-name
        /// rewrites below use for entity types.
        /// </summary>
        public const string ENTITY_CODE_FOLDER = "Entities";
        /// <summary>
        /// Read by every name, id and result-map lookup, so it must be set before any method runs.
        /// </summary>
        private INamedSqlInfo _namedSqlInfo;
        //语句列表
        private MetadataList<IStatementInfo> _statementInfos;

        public NamedSqlGeneratorHelper(INamedSqlInfo namedSqlInfo)
        {
            // The argument is cast to the concrete NamedSqlInfo, while the statement list is read
            // straight from the interface.
            this._namedSqlInfo = namedSqlInfo as NamedSqlInfo;
            this._statementInfos = namedSqlInfo.Statements;
        }

        //类名
        public string ClassName
        {
            // For example, Name "Order" gives the class name "OrderUtils".
            get { return string.Format("{0}{1}", _namedSqlInfo.Name, NAMEDSQL_CODE_FOLDER); }
        }
        //类增加 帮助类和工具类命名空间
        public string ClassNameSpace
        {
            // For example, Namespace "A.B" gives "A.B.Utils", which is the namespace of the
            // generated helper class.
            get { return string.Format("{0}.{1}", _namedSqlInfo.Namespace, NAMEDSQL_CODE_FOLDER); }
        }
        //对Entity的引用
        public string RefClassNameSpace
        {
            // For example, Namespace "A.B" gives "A.B.Entities", the namespace the generated class
            // imports for its result types.
            get { return string.Format("{0}.{1}", _namedSqlInfo.Namespace, ENTITY_CODE_FOLDER); }
        }
        //语句列表
        public MetadataList<IStatementInfo> StatementInfos
        {
            // The setter lets a caller replace the statement list that the constructor copied from
            // the metadata.
            get { return _statementInfos; }
            set { _statementInfos = value; }
        }
        //获取语句类型
        public string GetStatementType(IStatementInfo statementInfo)
        {
            // Takes the last dot-separated segment of the runtime type name, so a statement of
            // type X.Y.SelectStatementInfo yields "SelectStatementInfo".
            return statementInfo.GetType().ToString().Split('.').Last();
        }
        //获取语句备注
        public string GetRemark(IStatementInfo statementInfo)
        {
            // Builds an XML doc comment that starts on a new line and is indented eight spaces: a
            // summary, one param entry per parameter, then an empty returns tag.
            StringBuilder sb = new StringBuilder(4000);
            sb.Append(Environment.NewLine);
            RenderRemarkLine(sb, "<summary>", true, "        ");
            //获取语句的name
            string remark = statementInfo.Alias.GetValue(CultureInfo.CurrentCulture);
            
            //获取语句的描述
            string description = string.IsNullOrWhiteSpace(remark) ? statementInfo.Description.ToString() : remark;
            // The summary uses the alias in the current culture and falls back to Description only
            // when the alias is blank or whitespace.
            RenderMultiRemark(description, sb, "        ");
           
            RenderRemarkLine(sb, "</summary>", true, "        ");
            //获取参数
            MetadataList<ISqlParamInfo> paramInfos = statementInfo.Parameters;
            if (paramInfos != null && paramInfos.Count > 0)
            {
                ISqlParamInfo[] arrySqlParamInfo = paramInfos.ToArray();
                Array.ForEach(arrySqlParamInfo, p =>
                {
                    // Description is checked after Alias, so when both are present the description
                    // wins; when both are empty the param tag is left empty.
                    string pDescription = "";
                    //如果别名不为空，则以别名为准
                    if (!string.IsNullOrEmpty(p.Alias.ToString()))
                    {
                        pDescription = p.Alias.ToString();
                    }
                    //如果描述不为空，则以描述为准
                    if (!string.IsNullOrEmpty(p.Description.ToString()))
                    {
                        pDescription = p.Description.ToString(); 
                    }
                    //如果字符串中包含回车换行，说明多行描述    
                    if (pDescription.Contains(Environment.NewLine))
                    {
                        // A description that spans several lines gets its own opening and closing
                        // tag lines, so that each of its lines can be rendered separately.
                        RenderRemarkLine(sb, string.Format("<param name=\"{0}\">", p.Name), true, "        ");
                        RenderMultiRemark(pDescription, sb, "        ");
                        RenderRemarkLine(sb, "</param>", true, "        ");
                    }
                    else
                    {
                        RenderRemarkLine(sb, string.Format("<param name=\"{0}\">{1}</param>", p.Name, pDescription), true, "        ");
                    }
                    
                });
            }
            // This is the only call that passes false, unlike every other line of the comment.
            RenderRemarkLine(sb, "<returns></returns>", false, "        ");
            return sb.ToString();
        }
        //获取参数
        public string GetParameters(IStatementInfo statementInfo)
        {
            // Produces the text between the method's parentheses. For parameters id (In, type T1)
            // and v (Out, type T2), it yields "T1 id,ref  T2 v , string dsName = \"default\"".
            StringBuilder sbParams = new StringBuilder();
            MetadataList<ISqlParamInfo> paramMeters = statementInfo.Parameters;
            if (paramMeters != null && paramMeters.Count > 0)
            {
                ISqlParamInfo[] arrySqlParamInfo = paramMeters.ToArray();
                Array.ForEach(arrySqlParamInfo, p =>
                {
                    string directionName = p.Direction.ToString();
                    string runtimeTypeName = GetDataTypeName(p.ParamDataType);
                    // The last parameter is found by reference so that it alone gets no trailing
                    // comma.
                    ISqlParamInfo sqlParamInfoLast = paramMeters.Last<ISqlParamInfo>();
                    // Any direction other than In becomes a `ref` argument; when the direction
                    // text is not empty, a second space follows "ref ".
                    if (p.Direction != DirectionType.In)
                    {
                        sbParams.AppendFormat("ref {0}",
                            (string.IsNullOrEmpty(directionName) ? string.Empty : " "));
                    }
                    // Simple types, data dictionaries and other resolved types emit their runtime
                    // name; a type that resolves to an empty name, or a missing data type, falls
                    // back to object.
                    if (p.ParamDataType != null)
                    {
                        if (_BasicTypeCode.IsSimpleType(p.ParamDataType.BasicType) || p.ParamDataType.BasicType == BasicDataType.DataDict)
                        {
                            switch (p.ParamDataType.BasicType)
                            {
                                case BasicDataType.VALRELIOEnum:
                                    // Inserts the Entities segment before the last segment of the
                                    // type name. For example, "A.B.Color" becomes "A.B." +
                                    // "Entities" + ".Color", which gives "A.B.Entities.Color".
                                    runtimeTypeName = string.Format("{0}{1}{2}", runtimeTypeName.Replace(runtimeTypeName.Split('.').Last<string>(), string.Empty), ENTITY_CODE_FOLDER, runtimeTypeName.Substring(runtimeTypeName.LastIndexOf('.')));
                                    sbParams.AppendFormat("{0}{1}",
                            runtimeTypeName,
                            (string.IsNullOrEmpty(
                                runtimeTypeName) ? string.Empty : " "));
                                    break;
                                default:
                                    sbParams.AppendFormat("{0}{1}",
                            runtimeTypeName,
                            (string.IsNullOrEmpty(
                                runtimeTypeName) ? string.Empty : " "));
                                    break;
                            }
                        }
                        else
                        {
                            sbParams.AppendFormat("{0} ", string.IsNullOrEmpty(runtimeTypeName) ? "object" : runtimeTypeName);
                        }

                    }
                    else
                    {
                        sbParams.Append("object ");
                    }
                    sbParams.AppendFormat("{0}{1}",
                            p.Name,
                            (p == sqlParamInfoLast ?
                                    string.Empty :
                                    ","));
                });
            }
            // Every generated method ends with an optional data-source name. A leading comma is
            // added only when parameters came before it.
            if (string.IsNullOrEmpty(sbParams.ToString()))
            {
                sbParams.Append(" string dsName = \"default\"");
            }else
            {
                sbParams.Append(" , string dsName = \"default\"");
            }
            return sbParams.ToString();
        }

        /// <summary>
        /// VALRELIOEnum types return their basic runtime type name unchanged; every other type, and
        /// null, goes to the base implementation.
        /// </summary>
        public override string GetDataTypeName(DataType dataType)
        {
            if (null != dataType)
            {
                //专门处理GTPEnum
                if (dataType.BasicType == BasicDataType.VALRELIOEnum)
                {
                    return dataType.BasicRuntimeTypeName;
                }
            }
            return base.GetDataTypeName(dataType);
        }
        //获取语句ID
        public string GetStatementId(IStatementInfo statementInfo)
        {
            // For example, a FullName of "A.B.OrderSql" with statement "GetById" gives
            // "A.B.OrderSql.GetById", the id the generated code passes to its executor.
            return string.Format("{0}.{1}", _namedSqlInfo.FullName, statementInfo.Name);
        }
        //获取语句增加字典项
        public string GetAddDictionary(IStatementInfo statementInfo)
        {
            // Returns an empty string when there are no parameters. Otherwise it wraps in a region
            // one `dict.Add("p", p);` line per parameter, indented twelve spaces, which assumes
            // the surrounding template has declared `dict`.
            StringBuilder sbDictionary = new StringBuilder();
            MetadataList<ISqlParamInfo> paramMeters = statementInfo.Parameters;
            if (paramMeters != null && paramMeters.Count > 0)
            {
                sbDictionary.AppendFormat("#region-----构造Dictionary-----{0}",Environment.NewLine);
                ISqlParamInfo[] arrySqlParamInfo = paramMeters.ToArray();
                Array.ForEach(arrySqlParamInfo, p =>
                {
                    sbDictionary.Append("            ").AppendFormat("dict.Add(\"{0}\", {1});{2}", p.Name, p.Name, Environment.NewLine);
                });
                sbDictionary.Append("            ").Append("#endregion");
            }
            return sbDictionary.ToString();
        }
        //获取返回类型
        public string GetResultType(IStatementInfo statementInfo)
        {
            // Select statements take their type from ResultDataType or, when that is empty, from
            // the named result map. Insert statements ask the simple-type helper about an empty
            // name. All other statements use their own ResultDataType.
            string resultType = string.Empty;
            if (statementInfo is SelectStatementInfo)
            {
                //返回对象类型是否是简单类型
                SelectStatementInfo selectStatement = statementInfo as SelectStatementInfo;
                string resultDataType = selectStatement.ResultDataType;
                if (string.IsNullOrEmpty(resultDataType))
                {//不是简单类型ResultDataType为空
                    //它必有ResultMap那么去检查ResultMap中的记录
                    string resultMap = selectStatement.ResultMap;
                    if (!string.IsNullOrEmpty(resultMap))
                    {
                        // The result map is matched by exact name, and the map named by the
                        // statement is expected to be present in ResultMaps.
                        DataType type = _namedSqlInfo.ResultMaps.Where<IResultMapInfo>(r => r.Name.Equals(resultMap)).Select(r => r.ComplexDataType).FirstOrDefault();
                        resultType = type.FullTypeName;
                        //是否返回列表
                        bool collection = statementInfo.IsCollection;
                        if (collection)
                        {
                            // For a non-RuntimeClass map type "A.B.Order" that returns a
                            // collection, this gives
                            // "System.Collections.Generic.IList<A.B.Entities.Order>".
                            resultType = string.Format("System.Collections.Generic.IList<{0}>", type.BasicType != BasicDataType.RuntimeClass ? resultType.Insert(resultType.LastIndexOf('.') + 1,string.Format("{0}.", ENTITY_CODE_FOLDER)) : resultType);
                        }
                        else
                        {
                            resultType = string.Format("{0}", type.BasicType != BasicDataType.RuntimeClass ? resultType.Insert(resultType.LastIndexOf('.') + 1, string.Format("{0}.", ENTITY_CODE_FOLDER)) : resultType);
                        }
                    }
                    else
                    {
                        // A select statement that names neither a simple result type nor a result
                        // map cannot be generated, so generation stops here.
                        throw new Exception(string.Format("元数据:{0}不完整，请检查结果类型！", _namedSqlInfo.FullName));
                    }
                }
                else
                {
                    if (statementInfo.IsCollection)
                    {
                        resultType = string.Format("System.Collections.Generic.IList<{0}>", SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(resultDataType));
                    }
                    else
                    {
                        resultType = SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(resultDataType);
                    }

                }
            }
            else if (statementInfo is InsertStatementInfo)
            {
                resultType = SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(string.Empty);
            }
            else
            {
                resultType = SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(statementInfo.ResultDataType);
            }
            return resultType;
        }
        //获取select类型的返回值
        public string GetSelectReturnResult(IStatementInfo statementInfo)
        {
            // Builds only the return statement of a select method; any other kind of statement
            // yields an empty string.
            StringBuilder sbResult = new StringBuilder();
            if (statementInfo is SelectStatementInfo)
            {
                SelectStatementInfo selectStatement = statementInfo as SelectStatementInfo;
                string resultDataType = selectStatement.ResultDataType;
                if (statementInfo.IsCollection)
                {
                   
                    //返回对象类型是否是简单类型
                    if (!string.IsNullOrEmpty(selectStatement.ResultDataType))
                    {
                        // Collections of simple types use QueryForList with the same runtime type
                        // that GetResultType wraps in IList.
                        sbResult.AppendFormat("return executor.QueryForList<{0}>(dict);",
                                    SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(resultDataType));
                    }
                    else
                    {//不是简单类型ResultDataType为空
                        //它必有ResultMap那么去检查ResultMap中的记录
                        if (!string.IsNullOrEmpty(selectStatement.ResultMap))
                        {
                            IResultMapInfo resultMap = _namedSqlInfo.ResultMaps.Where<IResultMapInfo>(r => r.Name.Equals(selectStatement.ResultMap)).FirstOrDefault();
                            string resultType = resultMap.ComplexDataType.FullTypeName;
                            sbResult.AppendFormat("return executor.QueryForList<{0}>(dict);",
                                    resultMap.ComplexDataType.BasicType != BasicDataType.RuntimeClass ? resultType.Insert(resultType.LastIndexOf('.') + 1, string.Format("{0}.", ENTITY_CODE_FOLDER)) : resultType);
                        }
                        else
                        {
                            throw new Exception(string.Format("元数据:{0}不完整，请检查结果类型！", _namedSqlInfo.FullName));
                        }
                    }
                }
                else
                {
                    //返回对象类型是否是简单类型
                    //然后是List类型的，还是实例类型的
                    if (!string.IsNullOrEmpty(selectStatement.ResultDataType))
                    {//它可能是简单类型
                        // Enum.Parse throws if ResultDataType is not a SimpleDataType member name,
                        // which stops generation for that statement.
                        SimpleDataType simpleDateType = (SimpleDataType)Enum.Parse(typeof(SimpleDataType), resultDataType);
                        switch (simpleDateType)
                        {
                            case SimpleDataType.None:
                                // None emits no return statement, so the fragment is empty.
                                break;
                            case SimpleDataType.Boolean:
                            case SimpleDataType.Char:
                            case SimpleDataType.DateTime:
                            case SimpleDataType.Decimal:
                            case SimpleDataType.Double:
                            case SimpleDataType.Integer:
                            case SimpleDataType.Binary:
                            case SimpleDataType.String:
                            case SimpleDataType.StringClob:
                            case SimpleDataType.BinaryBlob:
                                sbResult.AppendFormat("return executor.QueryForObject<{0}>(dict);",
                                    SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(resultDataType));
                                break;
                            // DataTable and DataSet results use their own executor calls instead
                            // of a generic QueryForObject.
                            case SimpleDataType.DataTable:
                                sbResult.Append("return executor.QueryForDataTable(dict);");
                                break;
                            case SimpleDataType.DataSet:
                                sbResult.Append("return executor.QueryForDataSet(dict);");
                                break;
                        }
                    }
                    else
                    {//非简单类型
                        if (!string.IsNullOrEmpty(selectStatement.ResultMap))
                        {
                            IResultMapInfo resultMap = _namedSqlInfo.ResultMaps.Where<IResultMapInfo>(r => r.Name.Equals(selectStatement.ResultMap)).FirstOrDefault();
                            string resultType = resultMap.ComplexDataType.FullTypeName;
                            // Uses the same Entities insertion as GetResultType, so the type
                            // argument matches the declared return type.
                            sbResult.AppendFormat("return executor.QueryForObject<{0}>(dict);",
                                    resultMap.ComplexDataType.BasicType != BasicDataType.RuntimeClass ? resultType.Insert(resultType.LastIndexOf('.') + 1, string.Format("{0}.", ENTITY_CODE_FOLDER)) : resultType);
                        }
                        else
                        {
                            throw new Exception(string.Format("元数据:{0}不完整，请检查结果类型！", _namedSqlInfo.FullName));
                        }
                    }
                }
            }
            return sbResult.ToString();
        }
    }
}
