/*
 * Builds C# source fragments as strings for generated entity classes from entity and property
 * metadata. It produces the using list, an EntityKey property for single-property composite keys,
 * getter expressions, setter method names, declared property types, and the base class with its
 * matching "new" modifier. No state is shared: each method reads only its IEntityInfo or
 * IPropertyInfo argument, plus the GetShortName and GetRuntimeFullName helpers and the full-name
 * constants inherited from GeneratorHelper. GetGet, GetSet and GetReturn split on the same cases
 * (collection, multilingual, scalar) so that one property's getter, setter and type agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using System.Text;
using System.Collections;
using VALRELIO.Runtime.Metadata.Model.Event;
using VALRELIO.Runtime.Metadata.Model.Service;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
    public class GDOGeneratorHelper : GeneratorHelper
    {
        /// <summary>
        /// Starts from the fixed base list, then adds one namespace for each property whose type is
        /// another generated or metadata type. The SortedSet keeps entries in NamespaceCompare
        /// order and drops any the comparer finds equal, so many properties sharing a namespace
        /// give one entry.
        /// </summary>
        public string[] GetImports(IEntityInfo entity)
        {
            SortedSet<string> result = new SortedSet<string>(new NamespaceCompare());
            AddUsing(result);
            foreach (IPropertyInfo p in entity.Properties)
            {
                DataType type = p.DataType;
                switch (type.BasicType)
                {
                    // Only these four kinds name a type that may live in another namespace; every
                    // other property type needs nothing beyond the base list.
                    case BasicDataType.VALRELIOEnum:
                    case BasicDataType.Entity:
                    case BasicDataType.Query:
                    case BasicDataType.Poco:
                        // A null FullTypeName becomes empty, so LastIndexOf returns -1 and the
                        // property adds nothing.
                        string fullName = type.FullTypeName ?? string.Empty;
                        int lastIndex = fullName.LastIndexOf(".");
                        // Requiring an index above zero skips names with no dot and names that
                        // start with a dot, since neither has a namespace part.
                        if (lastIndex > 0)
                        {
                            // Generated types live in a ".Entities" sub-namespace and metadata
                            // types do not. For example "Shop.Order" yields "Shop.Entities", while
                            // "VALRELIO.Runtime.Metadata.Model.X" yields
                            // "VALRELIO.Runtime.Metadata.Model" unchanged.
                            string importNamespace = fullName.Substring(0, lastIndex) + (fullName.StartsWith("VALRELIO.Runtime.Metadata") ? "" : ".Entities");
                            // The entity's own ".Entities" namespace is left out; the test is a
                            // plain case-sensitive string comparison.
                            if (!importNamespace.Equals(entity.Namespace + ".Entities"))
                            {
                                result.Add(importNamespace);
                            }
                        }
                        break;
                }
            }

            return result.ToArray();

        }

        /// <summary>
        /// Namespaces added for every entity, whatever its properties.
        /// </summary>
        private void AddUsing(SortedSet<string> result)
        {
            result.Add("System");
            result.Add("System.Collections");
            result.Add("System.Collections.Generic");
            result.Add("System.Runtime.Serialization");
            result.Add("VALRELIO.Runtime.Biz.Service");
            result.Add("VALRELIO.Runtime.Core.Loaders");
            result.Add("VALRELIO.Runtime.DataObject.Entity");
            result.Add("VALRELIO.Runtime.DataObject.Entity.Collections");
            result.Add("VALRELIO.Runtime.DataObject.Extensions");
            result.Add("VALRELIO.Runtime.DataObject");
        }


        /// <summary>
        /// Key...
        /// </summary>
        /// <param name="entity"></param>
        public string GetEntityKey(IEntityInfo entity)
        {
            // Code is produced only when the key is composite and has exactly one property; every
            // other shape returns an empty string, so no EntityKey member is emitted.
            if (entity == null) return String.Empty;
            StringBuilder result = new StringBuilder();

            IEntityKeyInfo e = entity.EntityKey;
            if (!(e is ICompositeEntityKeyInfo))
            {
                return String.Empty;
            }

            ICompositeEntityKeyInfo eckInfo = e as ICompositeEntityKeyInfo;
            if (eckInfo.Properties.Count == 0) { return String.Empty; }
            IList<string> ckeys = eckInfo.Properties;
            if (ckeys.Count == 1)
            {
                string ckey = ckeys[0];
                // Looks up the key property by name on the entity; a name with no matching
                // property or no data type gives a #warning line instead, so the mismatch shows up
                // when the generated file is compiled.
                IPropertyInfo ckeyInfo = entity[ckey];
                if (ckeyInfo == null || ckeyInfo.DataType == null)
                {
                    return String.Format("#warning 元数据文件【{0}】的主键 对应该的属性【{1}】 不存在。文件生成错误。", entity.FullName, ckey);
                }
                string typeName = "";
                string entity_Type = "this.GetTypeName()";
                // Integer and Long keys map to LongKey, String to StringKey, and any other type to
                // SingleKey.
                switch (ckeyInfo.DataType.BasicType)
                { 
                    case BasicDataType.Integer:
                    case BasicDataType.Long:
                        typeName = "LongKey";
                        break;
                    case BasicDataType.String:
                        typeName = "StringKey";
                        break;
                    default:
                        typeName = "SingleKey";
                        break;
                }

                // Doubled braces are escapes for String.Format. For a Long key property "Id" this
                // emits a getter that builds "new LongKey(this.GetTypeName())", sets its Value to
                // this.Id and returns it.
                result.Append(String.Format(
@"public new {0} EntityKey
        {{
            get
            {{
                {0} k = new {0}({1});
                k.Value = this.{2};
                return k;
            }}
        }}", typeName, entity_Type, ckeyInfo.Name)
                );

            }
            else
            {
                // Keys with two or more properties also get no EntityKey member here.
                return String.Empty;
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns the full getter expression, always ending in "(P_&lt;name&gt;)" except for
        /// abstracted link lists, which close over P_&lt;name&gt; themselves. Query properties
        /// count as persistent here but not in GetReturn, so both must be edited together.
        /// </summary>
        public string GetGet(IPropertyInfo p)
        {
            DataType type = p.DataType;

            bool isPersistentProperty = p is IPersistentPropertyInfo || p is ILinkPropertyInfo || p is VALRELIO.Runtime.Metadata.Model.Query.IQueryPropertyInfo;

            string suffix = "this.Get";
            string testStr = type.BasicRuntimeTypeName;
            // Collections are checked before the multilingual flag, so a multilingual collection
            // is still treated as a list.
            if (type.IsCollection)
            {
                if (isPersistentProperty)
                {
                    switch (type.BasicType)
                    {
                        case BasicDataType.String:
                            suffix = "(StringList)this.Get";
                            break;
                        case BasicDataType.DataDict:
                            suffix = "(DataDictList)this.Get";
                            break;
                        case BasicDataType.VALRELIOEnum:
                            suffix = "(VALRELIOEnumList<" + GetShortName(testStr) + ">)this.Get";
                            break;
                        default:
                            ILinkPropertyInfo linkPropertyInfo = p as ILinkPropertyInfo;
                            if (linkPropertyInfo != null && linkPropertyInfo.IsAbstracted)
                            {
                                // Returns at once because the expression is already complete;
                                // appending "(P_Name)" again would break it. For property "Items"
                                // it gives "new VALRELIOInnerList<T>(this.GetList(P_Items))".
                                suffix = "new VALRELIOInnerList<" + GetShortName(testStr) + ">(this.GetList(" + "P_" + p.Name + "))";
                                return suffix;
                            }
                            else
                            {
                                // Other persistent collections use the generic GetList<T>, giving
                                // "this.GetList<T>(P_Name)".
                                suffix = "this.GetList<" + GetShortName(testStr) + ">";
                            }
                            break;
                    }
                }
                else
                {
                    // Non-persistent collections cast an untyped GetList result to IList; runtime
                    // classes use the full type name, other types the short name.
                    if (type.BasicType == BasicDataType.RuntimeClass)
                    {
                        suffix = "(IList<" + GetRuntimeFullName(testStr) + ">)this.GetList";
                    }
                    else
                    {
                        suffix = "(IList<" + GetShortName(testStr) + ">)this.GetList";
                    }
                    
                }
                
            }
            else if (p.IsMultilingual)
            {
                suffix += "MultilingualString";
            }
            else
            {
                switch (type.BasicType)
                {
                    case BasicDataType.Boolean:
                    case BasicDataType.Char:
                    case BasicDataType.Integer:
                    case BasicDataType.Long:
                    case BasicDataType.Decimal:
                    case BasicDataType.Double:
                    case BasicDataType.DateTime:
                    case BasicDataType.Binary:
                    case BasicDataType.String:
                        // The enum member name becomes the method suffix, so an Integer property
                        // "Age" gives "this.GetInteger(P_Age)".
                        suffix += type.BasicType.ToString();
                        break;
                    case BasicDataType.VALRELIOEnum:
                        // Enums keep the untyped "this.Get" and cast its result, as in
                        // "(T)this.Get(P_Status)".
                        suffix = "(" + GetShortName(testStr) + ")" + suffix;

                        break;
                    case BasicDataType.StringClob:
                        suffix += "String";
                        break;
                    case BasicDataType.BinaryBlob:
                        suffix += "Binary";
                        break;
                    case BasicDataType.Entity:
                    case BasicDataType.Poco:
                    case BasicDataType.Query:
                        // Entity, Poco and Query all read through GetEntity, then cast to the
                        // short type name.
                        suffix +=  "Entity";
                        suffix = "(" + GetShortName(testStr) + ")" + suffix;
                        break;
                    case BasicDataType.RuntimeClass:
                        suffix = "(" + GetRuntimeFullName(testStr) + ")" + suffix;
                        break;
                    case BasicDataType.DataDict:
                        suffix = "(DataDict)" + suffix;
                        break;
                    // Unlisted types fall back to the untyped "this.Get(P_Name)".
                    default:
                        break;
                }
            }
            return suffix + "(P_" + p.Name + ")";
        }

        /// <summary>
        /// Returns only the setter method name, with no arguments, following the same case split as
        /// GetGet.
        /// </summary>
        public string GetSet(IPropertyInfo p)
        {
            DataType type = p.DataType;
            string suffix = "this.Set";
            if (type.IsCollection)
            {
                if (type.BasicType != BasicDataType.DataDict && type.BasicType != BasicDataType.String && type.BasicType != BasicDataType.VALRELIOEnum)
                {
                    // Collections of DataDict, String or enum keep plain "this.Set"; all other
                    // collections return an empty string, so no setter name is produced.
                    suffix = string.Empty;
                }
            }
            else if (p.IsMultilingual)
            {
                suffix += "MultilingualString";
            }
            else 
            {
                var basicType = type.BasicType;
                switch (basicType)
                {
                    case BasicDataType.Boolean:
                    case BasicDataType.Char:
                    case BasicDataType.Integer:
                    case BasicDataType.Long:
                    case BasicDataType.Decimal:
                    case BasicDataType.Double:
                    case BasicDataType.DateTime:
                    case BasicDataType.Binary:
                    case BasicDataType.String:
                        // Concatenating the enum value appends its name, for example
                        // "this.SetDecimal".
                        suffix += basicType;
                        break;
                    case BasicDataType.StringClob:
                        suffix += "String";
                        break;
                    case BasicDataType.BinaryBlob:
                        suffix += "Binary";
                        break;
                    case BasicDataType.Entity:
                    case BasicDataType.Poco:
                    case BasicDataType.Query:
                        // The Entity enum value is appended, so all three kinds share
                        // "this.SetEntity".
                        suffix += BasicDataType.Entity;
                        break;
                    // These cases keep the untyped "this.Set".
                    case BasicDataType.VALRELIOEnum:
                    case BasicDataType.RuntimeClass:
                    case BasicDataType.DataDict:
                    default:
                        break;
                }
            }
            return suffix;
        }

        /// <summary>
        /// Returns the declared type text of the generated property, including a leading "new "
        /// when a link property overrides an inherited one.
        /// </summary>
        public string GetReturn(IPropertyInfo p)
        {
            DataType type = p.DataType;

            // Unlike GetGet, query properties are not treated as persistent here; only String
            // query collections are special-cased further down.
            bool isPersistentProperty = p is IPersistentPropertyInfo || p is ILinkPropertyInfo;
            string suffix = "";

            // The "new " prefix is set first so each branch below appends to it rather than
            // replacing it.
            if (p is ILinkPropertyInfo && ((ILinkPropertyInfo)p).IsOverride)
            {
                suffix = "new ";
            }
            

            string testStr = type.BasicRuntimeTypeName;

            if (type.IsCollection)
            {
                if (isPersistentProperty)
                {
                    switch (type.BasicType)
                    {
                        case BasicDataType.String:
                            suffix += "StringList";
                            break;
                        case BasicDataType.DataDict:
                            suffix += "DataDictList";
                            break;
                        case BasicDataType.VALRELIOEnum:
                            suffix = suffix + "VALRELIOEnumList<" + GetShortName(testStr) + ">";
                            break;
                        default:
                            suffix = suffix + "IList<" + GetShortName(testStr) + ">";
                            break;
                    }
                }
                else
                {
                    switch (type.BasicType)
                    {
                        case BasicDataType.DataDict:
                            suffix += "DataDictList";
                            break;
                        case BasicDataType.VALRELIOEnum:
                            suffix = suffix + "VALRELIOEnumList<" + GetShortName(testStr) + ">";
                            break;
                        case BasicDataType.String:
                            // String collections on query properties are typed StringList,
                            // matching the cast GetGet emits for them.
                            if (p is VALRELIO.Runtime.Metadata.Model.Query.IQueryPropertyInfo)
                            {
                                suffix += "StringList";
                            }
                            else
                            {
                                suffix = suffix + "IList<" + GetShortName(testStr) + ">";
                            }
                            break;
                        default:
                            if (type.BasicType == BasicDataType.RuntimeClass)
                            {
                                suffix = suffix + "IList<" + GetRuntimeFullName(testStr) + ">";
                            }
                            else
                            {
                                suffix = suffix + "IList<" + GetShortName(testStr) + ">";
                            }
                            break;
                    }
                }
            }
            else if (p.IsMultilingual)
            {
                suffix += "MultilingualString";
            }
            else
            {
                // Runtime classes use the full name, DataDict a fixed name, and every other scalar
                // the short name of its runtime type.
                if (type.BasicType == BasicDataType.RuntimeClass)
                {
                    suffix += GetRuntimeFullName(type.BasicRuntimeTypeName);
                }
                else if (type.BasicType == BasicDataType.DataDict)
                {
                    suffix += "DataDict";
                }
                else
                {
                    suffix += GetShortName(testStr);
                }
            }
            return suffix;
        }

        /// <summary>
        /// Returns "new " when a persistent entity derives from anything other than VALRELIOEntity.
        /// Non-persistent entities, whose base is SimpleEntity, get no modifier.
        /// </summary>
        public string GetNew(IEntityInfo entity)
        {
            if (!(entity is IPersistentEntityInfo)) return string.Empty;
            string superName = GetSuperName(entity);
            if (superName.Equals("VALRELIOEntity"))
                return string.Empty;
            else
                return "new ";
        }

        /// <summary>
        /// The parent's full name is compared in lower case against each known base in turn; the
        /// first match wins, and a null parent means BaseEntity.
        /// </summary>
        public string GetSuperName(IEntityInfo entity)
        {
            if (!(entity is IPersistentEntityInfo)) return "SimpleEntity";
            IPersistentEntityInfo theEntity = entity as IPersistentEntityInfo;

            if (theEntity.ParentEntity == null || theEntity.ParentEntity.FullName.ToLower() == BASE_ENTITY_FULLNAME.ToLower()) return "BaseEntity";

            if (theEntity.ParentEntity.FullName.ToLower() == VALRELIO_ENTITY_ENTITY_FULLNAME.ToLower()) return "VALRELIOEntity";


            if (theEntity.ParentEntity.FullName.ToLower() == BASETREE_FULLNAME.ToLower())
            {
                return "VALRELIO.Runtime.DataObject.Entity.BaseTree";
            }
            if (theEntity.ParentEntity.FullName.ToLower() == SORT_ENTITY_FULLNAME.ToLower())
            {
                return "VALRELIO.Runtime.DataObject.Entity.SortEntity";
            }
            
            // Any other parent is a generated type, so its name is built from the ".Entities"
            // convention; parent "Order" in namespace "Shop" gives "Shop.Entities.Order".
            return theEntity.ParentEntity.Namespace + ".Entities" + "." + theEntity.ParentEntity.Name;

        }
    }
}
