/*
 * Turns named-SQL metadata into one iBATIS-style XML SQL map per statement and hands each map to a
 * caller's callback as a stream. The constructor captures the metadata and its statements.
 * GeneratorXml builds one document per statement through LinqCreateSqlMap, which assembles the
 * sqlMap root from alias, resultMaps, typeHandlers and statements sections. Result maps are found
 * by name among the named SQL's ResultMaps. The SQL text is rewritten from ":name" placeholders to
 * "#name#" markers, and enum and data-dictionary parameters get handler suffixes. Ids of
 * statements and result maps are prefixed with the named SQL's FullName so that they can reference
 * each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using System.Xml.Linq;
using System.IO;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
    internal class NamedSqlXmlGenerator
    {
        /// <summary>
        /// Source metadata whose FullName prefixes every statement id, result map id and callback
        /// name.
        /// </summary>
        INamedSqlInfo _namedSqlInfo = null;
        /// <summary>
        /// Snapshot of Statements taken at construction; GeneratorXml iterates this array rather
        /// than the live collection.
        /// </summary>
        IStatementInfo[] _statementInfos = null;
        System.Xml.XmlDocument _xmlDoc = null;

        /// <summary>
        /// Both namedSqlInfo and its Statements must be non-null; otherwise the constructor throws
        /// (NullReferenceException or ArgumentNullException from ToArray).
        /// </summary>
        public NamedSqlXmlGenerator(INamedSqlInfo namedSqlInfo)
        {
            this._namedSqlInfo = namedSqlInfo;
            this._statementInfos = this._namedSqlInfo.Statements.ToArray();
        }

        /// <summary>
        /// Invokes the callback once per statement, in array order, with a name such as
        /// "Sales.Orders.GetById". The stream is disposed as soon as the callback returns, so the
        /// callback must read or copy it before returning.
        /// </summary>
        public void GeneratorXml(Action<string, Stream> callback)
        {
            Array.ForEach<IStatementInfo>(_statementInfos, s =>
            {
                var doc = LinqCreateSqlMap(s);
                using (var ms = new MemoryStream())
                {
                    doc.Save(ms);
                    // Rewinds the stream after Save so the callback reads the document from its
                    // beginning.
                    ms.Position = 0;
                    callback(this._namedSqlInfo.FullName + "." + s.Name, ms);
                }
            });
        }

        /// <summary>
        /// For a select with a resolvable result map, the section order is: type-alias block built
        /// from the map, resultMaps, typeHandlers, statements. All other statements get the
        /// standard alias block, typeHandlers if any, and then statements.
        /// </summary>
        private XDocument LinqCreateSqlMap(IStatementInfo statement)
        {
            XElement xSqlMap = new XElement(
                                            NamedSqlXmlConst.LINQXML_XE_SQLMAP,
                                            new XAttribute("namespace", ""));
            XElement xAlias = null;
            if (statement is SelectStatementInfo)
            {
                xAlias = LinqCreateSelectAlias(statement as SelectStatementInfo);
                if (xAlias != null)
                {
                    xSqlMap.Add(xAlias);
                }
                string resultMapInfoName = (statement as SelectStatementInfo).ResultMap;
                if (!string.IsNullOrWhiteSpace(resultMapInfoName))
                {
                    var resultMapInfo = GetResultMapInfo(resultMapInfoName);
                    if (resultMapInfo != null)
                    {
                        xSqlMap.Add(LinqCreateResultMaps(resultMapInfo));
                    }
                }
            }

            // Any statement that didn't get a select-specific alias block, including non-selects
            // and selects whose map isn't found, receives the standard block of the three callback
            // type aliases.
            if (xSqlMap.Element(NamedSqlXmlConst.LINQXML_XE_ALIAS) == null)
            {
                xSqlMap.Add(LinqCreateAlias());
            }

            // Null when no enum or data-dictionary parameter exists, so no empty typeHandlers
            // element is written.
            XElement xTypeHandlers = LinqCreateTypeHandlers(statement);
            if (xTypeHandlers != null)
            {
                xSqlMap.Add(xTypeHandlers);
            }

            xSqlMap.Add(LinqCreatestatements(statement));
            return new XDocument(new XDeclaration("1.0", "utf-8", ""),
                                 new[] { xSqlMap });
        }
        private XElement LinqCreateEnumTypeHandler()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEHANDLER,
                                            new XAttribute("type", BasicDataType.String),
                                            new XAttribute("dbType", VALRELIO.Runtime.Metadata.Model.DbType.VarChar),
                                            new XAttribute("callback", NamedSqlXmlConst.XML_VALUE_GDOENUMCALLBACK)
                                            );
        }
        private XElement LinqCreateDataDictTypeHandler()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEHANDLER,
                                            new XAttribute("type", BasicDataType.String),
                                            new XAttribute("dbType", VALRELIO.Runtime.Metadata.Model.DbType.VarChar),
                                            new XAttribute("callback", NamedSqlXmlConst.XML_VALUE_DATADICTCALLBACK)
                                            );
        }

        /// <summary>
        /// Adds one typeHandler entry per enum or data-dictionary parameter, so two enum parameters
        /// produce two entries. Null is returned both when there are no parameters and when none
        /// has either type.
        /// </summary>
        private XElement LinqCreateTypeHandlers(IStatementInfo statement)
        {
            XElement typeHandlers = new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEHANDLERS);
            if (statement.Parameters == null || statement.Parameters.Count == 0)
            {
                return null;
            }
            Array.ForEach<ISqlParamInfo>(statement.Parameters.ToArray(), param =>
            {
                // The two checks test one BasicType value, so each parameter contributes at most
                // one handler.
                if (param.ParamDataType.BasicType == BasicDataType.VALRELIOEnum)
                {
                    typeHandlers.Add(LinqCreateEnumTypeHandler());
                }
                if(param.ParamDataType.BasicType== BasicDataType.DataDict)
                {
                    typeHandlers.Add(LinqCreateDataDictTypeHandler());
                }
            });
            if (!typeHandlers.HasElements)
            {
                return null;
            }
            return typeHandlers;
        }
        private XElement LinqCreateDataDictTypeAlias()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEALIAS,
                new XAttribute("alias", NamedSqlXmlConst.XML_VALUE_DATADICTCALLBACK),
                new XAttribute("type", NamedSqlXmlConst.XML_VALUE_DATADICTCALLBACK_SERVICE)
                );
        }
        private XElement LinqCreateEnumTypeAlias()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEALIAS,
                new XAttribute("alias", NamedSqlXmlConst.XML_VALUE_GDOENUMCALLBACK),
                new XAttribute("type", NamedSqlXmlConst.XML_VALUE_GDOENUMCALLBACK_SERVICE)
                );
        }
        private XElement LinqCreateMultilingualTypeAlias()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEALIAS,
                new XAttribute("alias", NamedSqlXmlConst.XML_VALUE_MULTILINGUALSTRINGCALLBACK),
                new XAttribute("type", NamedSqlXmlConst.XML_VALUE_MULTILINGUALSTRINGCALLBACK_SERVICE)
                );
        }
        /// <summary>
        /// Standard alias block declaring the enum, data-dictionary and multilingual callback type
        /// aliases, in that order.
        /// </summary>
        private XElement LinqCreateAlias()
        {
            return new XElement(NamedSqlXmlConst.LINQXML_XE_ALIAS,
                LinqCreateEnumTypeAlias(),
                LinqCreateDataDictTypeAlias(),
                LinqCreateMultilingualTypeAlias());
        }
        /// <summary>
        /// Null when the statement has no result map name or no map of that name exists. Otherwise
        /// the alias is the last dotted segment of the map's BasicRuntimeTypeName (for example,
        /// "Sales.Model.Order" becomes "Order"), with the type set to ComplexDataType's string
        /// form. It is followed by the same three callback aliases that LinqCreateAlias emits.
        /// </summary>
        private XElement LinqCreateSelectAlias(SelectStatementInfo statement)
        {
            var resultMapName = statement.ResultMap;
            if (string.IsNullOrWhiteSpace(resultMapName))
            {
                return null;
            }
            var resultMap = GetResultMapInfo(resultMapName);
            if (resultMap == null)
            {
                return null;
            }
            XElement result = new XElement(NamedSqlXmlConst.LINQXML_XE_ALIAS
                                           );
            result.Add(
                new XElement(NamedSqlXmlConst.LINQXML_XE_TYPEALIAS,
                new XAttribute("alias", resultMap.ComplexDataType.BasicRuntimeTypeName.Split('.').Last()),
                new XAttribute("type", resultMap.ComplexDataType)
                ));
            result.Add(
                LinqCreateEnumTypeAlias(),
                LinqCreateDataDictTypeAlias(),
                LinqCreateMultilingualTypeAlias());
            return result;
        }
        /// <summary>
        /// The map id "&lt;FullName&gt;.&lt;map name&gt;" matches the resultMap attribute written
        /// by LinqCreatestatements. A map with no Results still yields a resultMap element, with
        /// only id and class.
        /// </summary>
        private XElement LinqCreateResultMaps(IResultMapInfo resultMapInfo)
        {
            var xResultMap = new XElement(NamedSqlXmlConst.LINQXML_XE_RESULTMAP,
                                          new XAttribute("id", _namedSqlInfo.FullName + "." + resultMapInfo.Name),
                                          new XAttribute("class", resultMapInfo.ComplexDataType));
            if (resultMapInfo.Results.Count <= 0)
            {
                return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULTMAPS,
                                    xResultMap);
            }
            // For the MultilingualString runtime class, every result maps through the multilingual
            // handler, and entries are not checked for null. Every other type, whether it is a
            // runtime class or not, goes through GetXElementByResult, and null entries are
            // skipped.
            if (resultMapInfo.ComplexDataType.BasicType == BasicDataType.RuntimeClass)
            {
                if (resultMapInfo.ComplexDataType.FullTypeName.Equals("VALRELIO.Runtime.DataObject.Entity.MultilingualString"))
                {
                    Array.ForEach<IResultInfo>(resultMapInfo.Results.ToArray(), r =>
                    {
                        xResultMap.Add(new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                                    new XAttribute("property", r.PropertyName),
                                                    new XAttribute("column", r.ColumnName),
                                                    new XAttribute("typeHandler", NamedSqlXmlConst.XML_VALUE_MULTILINGUALSTRINGCALLBACK))
                            );
                    });
                }
                else
                {
                    Array.ForEach<IResultInfo>(resultMapInfo.Results.ToArray(), r =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        xResultMap.Add(GetXElementByResult(r)
                            );
                    });
                }
            }
            else
            {
                Array.ForEach<IResultInfo>(resultMapInfo.Results.ToArray(), r =>
                {
                    if (r == null)
                    {
                        return;
                    }
                    xResultMap.Add(GetXElementByResult(r)
                        );
                });
            }
            return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULTMAPS,
                                xResultMap);
        }
        /// <summary>
        /// The element name follows the statement's type. Any statement that is not a select,
        /// insert or update becomes a delete element.
        /// </summary>
        private XElement LinqCreatestatements(IStatementInfo statement)
        {
            XElement xStatement = null;
            var xResultMap = default(XAttribute);
            if (statement is SelectStatementInfo)
            {
                SelectStatementInfo temp = (statement as SelectStatementInfo);

                xStatement = new XElement(NamedSqlXmlConst.LINQXML_XE_SELECT);
                if (!string.IsNullOrEmpty(temp.ResultMap))
                {
                    // Set only for selects with a non-empty ResultMap name, even if no map of that
                    // name exists.
                    xResultMap = new XAttribute("resultMap", _namedSqlInfo.FullName + "." + temp.ResultMap);
                }

            }
            else if (statement is InsertStatementInfo)
            {
                xStatement = new XElement(NamedSqlXmlConst.LINQXML_XE_INSERT);
            }
            else if (statement is UpdateStatementInfo)
            {
                xStatement = new XElement(NamedSqlXmlConst.LINQXML_XE_UPDATE);
            }
            else
            {
                xStatement = new XElement(NamedSqlXmlConst.LINQXML_XE_DELETE);
            }
            string id = string.Format("{0}.{1}", this._namedSqlInfo.FullName, statement.Name);
            xStatement.Add(new XAttribute("id", id));
            xStatement.Add(new XAttribute("parameterClass", NamedSqlXmlConst.XML_VALUE_PARAMETERCLASS));
            // resultClass is omitted when the result type is empty, or when the full name of
            // DataTable or DataSet ends with it. For example, "DataTable", "System.Data.DataSet"
            // and even "Table" all suppress it.
            if (!string.IsNullOrEmpty(statement.ResultDataType) && 
                !typeof(System.Data.DataTable).FullName.EndsWith(statement.ResultDataType)&&
                !typeof(System.Data.DataSet).FullName.EndsWith(statement.ResultDataType))
            {
                xStatement.Add(new XAttribute("resultClass", SimpleDataTypeClass.GetSimpleDataTypeRuntimeFullName(statement.ResultDataType)));
            }
            if (xResultMap != null)
            {
                xStatement.Add(xResultMap);
            }
            if (!string.IsNullOrEmpty(statement.GSql))
            {
                // The rewritten SQL is wrapped in "\r\t" on both sides inside the statement
                // element; a statement with empty GSql gets no text.
                xStatement.Value = string.Format("\r\t{0}\r\t", GetIbatisSqlByGsql(statement));
            }
            return new XElement(NamedSqlXmlConst.LINQXML_XE_STATEMENTS,
                                xStatement);
        }

        /// <summary>
        /// Returns GSql unchanged when it is empty or there are no parameters. Parameters are
        /// replaced longest name first, so that one name that is a prefix of another is not matched
        /// inside it. For example, with "id" and "idList", ":idList" becomes "#idList#" before
        /// ":id" becomes "#id#". Without that order, ":idList" would turn into "#id#List". An enum
        /// parameter ":status" becomes "#status,handler=GDOEnumCallback#".
        /// </summary>
        private string GetIbatisSqlByGsql(IStatementInfo statement)
        {
            if (string.IsNullOrEmpty(statement.GSql))
            {
                return statement.GSql;
            }
            if (statement.Parameters != null && statement.Parameters.Count > 0)
            {
                string ibatisSql = statement.GSql;
                Array.ForEach<ISqlParamInfo>(statement.Parameters.OrderByDescending(p => p.ToString().Length).ToArray(), param =>
                {
                    if (param.ParamDataType.BasicType == BasicDataType.VALRELIOEnum)
                    {
                        ibatisSql = ibatisSql.Replace(string.Format(":{0}", param.ToString()), string.Format("#{0},handler={1}#", param.ToString(), NamedSqlXmlConst.XML_VALUE_GDOENUMCALLBACK));
                    }
                    else if (param.ParamDataType.BasicType == BasicDataType.DataDict)
                    {
                        ibatisSql = ibatisSql.Replace(string.Format(":{0}", param.ToString()), string.Format("#{0},handler={1}#", param.ToString(), NamedSqlXmlConst.XML_VALUE_DATADICTCALLBACK));
                    }
                    else
                    {
                        ibatisSql = ibatisSql.Replace(string.Format(":{0}", param.ToString()), string.Format("#{0}#", param.ToString()));
                    }
                });
                return ibatisSql;
            }
            return statement.GSql;
        }

        /// <summary>
        /// Linear search of ResultMaps with a case-sensitive string.Compare; null entries and blank
        /// names are skipped, and the first match wins. Null is returned when nothing matches or
        /// when enumeration throws.
        /// </summary>
        private IResultMapInfo GetResultMapInfo(string resultMapInfoName)
        {
            try
            {
                foreach (var o in this._namedSqlInfo.ResultMaps)
                {
                    if (o == null)
                    {
                        continue;
                    }
                    if (string.IsNullOrWhiteSpace(o.Name))
                    {
                        continue;
                    }
                    if (string.Compare(o.Name, resultMapInfoName) == 0)
                    {
                        return o;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The first matching case wins: enum, then data dictionary, then multilingual, then
        /// double, then a plain result with a type attribute. The enum column packs
        /// "column|FullTypeName", such as "STATUS|Sales.OrderStatus". The data-dictionary column
        /// packs the column with IsCollection, such as "TAGS|True".
        /// </summary>
        private XElement GetXElementByResult(IResultInfo r)
        {
            if (r.ResultDataType.BasicType == BasicDataType.VALRELIOEnum)
            {
                return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                    new XAttribute("property", r.PropertyName),
                                    new XAttribute("column", string.Format("{0}|{1}", r.ColumnName, (r.ResultDataType.FullTypeName))),
                                    new XAttribute("typeHandler", NamedSqlXmlConst.XML_VALUE_GDOENUMCALLBACK)
                                    );
            }
            else if (r.ResultDataType.BasicType == BasicDataType.DataDict)
            {
                return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                    new XAttribute("property", r.PropertyName),
                                    new XAttribute("column", string.Format("{0}|{1}", r.ColumnName, r.ResultDataType.IsCollection)),
                                    new XAttribute("typeHandler", NamedSqlXmlConst.XML_VALUE_DATADICTCALLBACK)
                                    );
            }
            else if (r.IsMultilingual)
            {
                return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                    new XAttribute("property", r.PropertyName),
                                    new XAttribute("column", r.ColumnName),
                                    new XAttribute("typeHandler", NamedSqlXmlConst.XML_VALUE_MULTILINGUALSTRINGCALLBACK)
                );
            }
            else if (r.ResultDataType.BasicType == BasicDataType.Double)
            {
                return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                    new XAttribute("property", r.PropertyName),
                                    new XAttribute("column", r.ColumnName),
                                    new XAttribute("typeHandler", NamedSqlXmlConst.XML_VALUE_DECIMALDOUBLECALLBACK)
                                    );
            }
            return new XElement(NamedSqlXmlConst.LINQXML_XE_RESULT,
                                new XAttribute("property", r.PropertyName),
                                new XAttribute("column", r.ColumnName),
                                new XAttribute("type", r.ResultDataType.BasicRuntimeTypeName
                                               )
                                );
        }
        /// <summary>
        /// XML_* constants are local names and values; the LINQXML_* fields qualify element names
        /// with the mapping namespace that every generated element uses.
        /// </summary>
        private struct NamedSqlXmlConst
        {
            internal const string XML_XE_SQLMAP = "sqlMap";
            internal const string XML_XE_ALIAS = "alias";
            internal const string XML_XE_TYPEALIAS = "typeAlias";
            internal const string XML_XE_RESULTMAPS = "resultMaps";
            internal const string XML_XE_RESULTMAP = "resultMap";
            internal const string XML_XE_RESULT = "result";
            internal const string XML_XE_STATEMENTS = "statements";
            internal const string XML_XE_SELECT = "select";
            internal const string XML_XE_INSERT = "insert";
            internal const string XML_XE_DELETE = "delete";
            internal const string XML_XE_UPDATE = "update";

            internal const string XML_XA_XMLNS = "xmlns";
            internal const string XML_XA_NAMESPACE = "namespace";
            internal const string XML_XA_ALIAS = "alias";
            internal const string XML_XA_TYPE = "type";
            internal const string XML_XA_ID = "id";
            internal const string XML_XA_CLASS = "class";
            internal const string XML_XA_PROPERTY = "property";
            internal const string XML_XA_COLUMN = "column";
            internal const string XML_XA_PARAMETERCLASS = "parameterClass";
            internal const string XML_XA_RESULTMAP = "resultMap";
            internal const string XML_XA_RESULTCLASS = "resultClass";
            internal const string XML_XA_TYPEHANDLER = "typeHandler";
            internal const string XML_XA_DBTYPE = "dbType";
            internal const string XML_XA_CALLBACK = "callback";


            internal const string XML_VALUE_GDOENUMCALLBACK = "GDOEnumCallback";
            internal const string XML_VALUE_DATADICTCALLBACK = "DataDictCallback";
            internal const string XML_VALUE_DECIMALDOUBLECALLBACK = "DecimalDouble";
            internal const string XML_VALUE_MULTILINGUALSTRINGCALLBACK = "MultilingualStringCallback";

            internal const string XML_VALUE_GDOENUMCALLBACK_SERVICE = "VALRELIO.Runtime.EntityService.Ibatis.TypeHandlers.GDOEnumCallback, VALRELIO.Runtime.EntityService";
            internal const string XML_VALUE_DATADICTCALLBACK_SERVICE = "VALRELIO.Runtime.EntityService.Ibatis.TypeHandlers.DataDictCallback, VALRELIO.Runtime.EntityService";
            internal const string XML_VALUE_MULTILINGUALSTRINGCALLBACK_SERVICE = "VALRELIO.Runtime.EntityService.Ibatis.TypeHandlers.MultilingualStringCallback, VALRELIO.Runtime.EntityService";


            /// <summary>
            /// Every statement declares IDictionary as its parameterClass.
            /// </summary>
            internal const string XML_VALUE_PARAMETERCLASS = "System.Collections.IDictionary";

            /// <summary>
            /// Must stay above the XName fields built from it, because static field initializers
            /// run in textual order.
            /// </summary>
            private static System.Xml.Linq.XNamespace NameSpace = "http://ibatis.apache.org/mapping";
            internal static System.Xml.Linq.XName LINQXML_XE_SQLMAP = NameSpace + XML_XE_SQLMAP;
            internal static System.Xml.Linq.XName LINQXML_XE_ALIAS = NameSpace + XML_XE_ALIAS;
            internal static System.Xml.Linq.XName LINQXML_XE_TYPEALIAS = NameSpace + XML_XE_TYPEALIAS;
            internal static System.Xml.Linq.XName LINQXML_XE_RESULTMAPS = NameSpace + XML_XE_RESULTMAPS;
            internal static System.Xml.Linq.XName LINQXML_XE_RESULTMAP = NameSpace + XML_XE_RESULTMAP;
            internal static System.Xml.Linq.XName LINQXML_XE_RESULT = NameSpace + XML_XE_RESULT;
            internal static System.Xml.Linq.XName LINQXML_XE_STATEMENTS = NameSpace + XML_XE_STATEMENTS;
            internal static System.Xml.Linq.XName LINQXML_XE_SELECT = NameSpace + XML_XE_SELECT;
            internal static System.Xml.Linq.XName LINQXML_XE_INSERT = NameSpace + XML_XE_INSERT;
            internal static System.Xml.Linq.XName LINQXML_XE_DELETE = NameSpace + XML_XE_DELETE;
            internal static System.Xml.Linq.XName LINQXML_XE_UPDATE = NameSpace + XML_XE_UPDATE;
            internal static System.Xml.Linq.XName LINQXML_XE_TYPEHANDLER = NameSpace + "typeHandler";
            internal static System.Xml.Linq.XName LINQXML_XE_TYPEHANDLERS = NameSpace + "typeHandlers";
        }

    }

}
