/*
 * Turns metadata into pieces of generated C# source: C# type names for data types, XML doc-comment
 * blocks, and short or assembly-free forms of qualified type names. GetDataTypeName and the name
 * helpers work only on strings, cutting at commas and dots. GetRemark builds the summary block
 * from a metadata object's description, or from its alias when the description is empty. It
 * renders each text line through RenderMultiRemark and RenderRemarkLine, so every line carries the
 * same indent and "/// " prefix.
 */
using System;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Metadata;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
   public class GeneratorHelper
   {
      

        /// <summary>
       /// 获取通用模板代码的所在的命名空间
        /// </summary>
        /// <returns></returns>
       public string GetTemplateNamespace()
       {
           // The result is the namespace of CodeGeneratorFactory with ".Templates" appended.
           return typeof(CodeGeneratorFactory).Namespace + ".Templates";
       }

       /// <summary>
       /// 根据数据类型装换为字符串
       /// </summary>
       /// <param name="dataType"></param>
       /// <returns></returns>
       public virtual string GetDataTypeName(DataType dataType)
       {
           // A null data type stands for "no value" and maps to the C# keyword void.
           if(dataType == null)
               return "void";

           // EntityKey types get a message string back in place of a type name, and nothing is
           // thrown.
           if(dataType.BasicType == BasicDataType.EntityKey){
               return "不支持EntityKey的类型!";
           }
           // Example: "System.Int32, mscorlib" is cut at its first comma to "System.Int32". It
           // becomes "System.Int32[]" if it is a collection, and the text after the last dot gives
           // "Int32" or "Int32[]".
           string name = dataType.BasicRuntimeTypeName;
           int pos1 = name.IndexOf(",");
           if (pos1 > 0)
           {
               name = name.Substring(0, pos1);
           }

           // The "[]" suffix is added before the namespace is stripped, and the last dot always
           // comes before it, so the suffix survives the cut.
           if (dataType.IsCollection)
           {
               name = name + "[]";
           }
           // A name with no dot has no namespace, so it is returned as it is.
           int pos = name.LastIndexOf(".");
           if (pos < 0)
           {
               return name;
           }
           // RuntimeClass types keep their namespace-qualified name, and only the assembly part is
           // removed.
           if (dataType.BasicType == BasicDataType.RuntimeClass)
           {
               return name;
           }
           return name.Substring( pos + 1);
       }     

       /// <summary>
       /// 获取元数据的备注，生成XML格式的备注
       /// </summary>
       /// <param name="metadata"></param>
       /// <returns></returns>
       public string GetRemark(IMetadataObject metadata,string space)
       {
           // Output shape, with space "    " and description "A\nB": "    /// <summary>", "    ///
           // A", "    /// B", "    /// </summary>". The closing line has no trailing newline, so
           // the caller controls what follows it.
           StringBuilder remarkSb = new StringBuilder(4000);

           RenderRemarkLine(remarkSb,"<summary>",true,space);
           // Casting to object and falling back to "" turns a null description into an empty
           // string before the test.
           string content = ((object)metadata.Description ?? "").ToString();
           if (string.IsNullOrEmpty(content))
           {
               string alias = ((object)metadata.Alias ?? "").ToString();

               // If the alias is null or empty too, the reader yields no lines, and the block
               // holds only the summary tags.
               RenderMultiRemark(alias, remarkSb, space);     
           }
           else
           {
               RenderMultiRemark(content, remarkSb, space);
           }
           RenderRemarkLine(remarkSb, "</summary>",false,space);
           return remarkSb.ToString(); 
       }



       /// <summary>
       /// Writes one comment line as indent, "/// ", then the text. The newline is optional so the
       /// last line of a block can end without one.
       /// </summary>
       protected void RenderRemarkLine(StringBuilder sb, string remark, bool newLine = true,string space="        ")
        {
            sb.Append(space).Append("/// ").Append(remark);
            if (newLine)
            {
                sb.AppendLine();
            }
        }

        protected void RenderMultiRemark(string remark, StringBuilder sb,string space="        ")
        {
            // StringReader.ReadLine splits on \n, \r or \r\n, so each source line becomes its own
            // "///" line whatever line endings the text uses.
            System.IO.StringReader reader = new System.IO.StringReader(remark);
            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
                RenderRemarkLine(sb, line, true, space);
            }
        }

        #region

        /// <summary>
        /// These protected full type names are in the form GetRuntimeFullName returns, with
        /// namespace and no assembly part, so subclasses can compare them against it.
        /// </summary>
        protected const string BASETREE_FULLNAME = "VALRELIO.Runtime.Metadata.BaseTree";

        protected const string SORT_ENTITY_FULLNAME = "VALRELIO.Runtime.Metadata.SortEntity";

        protected const string BASE_ENTITY_FULLNAME = "VALRELIO.Runtime.Metadata.BaseEntity";

        protected const string VALRELIO_ENTITY_ENTITY_FULLNAME = "VALRELIO.Runtime.Metadata.VALRELIOEntity";

        /// <summary>
        /// 去掉完全限定名中的类型装配信息
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        protected string GetRuntimeFullName(string fullName)
        {
            // This cuts at the last comma. Example: "A.B.C, MyAsm" gives "A.B.C". A comma at
            // position 0, or no comma at all, leaves the string unchanged.
            int pos1 = fullName.LastIndexOf(',');

            if (pos1 > 0)
            {
                fullName = fullName.Substring(0, pos1);
            }
            return fullName;
        }

        /// <summary>
        /// 获取类型的短名称
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        protected string GetShortName(string fullName)
        {
            // This stays "" when the name has no dot after its first character, so a name with no
            // namespace gives an empty short name.
            string shortName = "";
            //去掉完全限定名中的类型装配信息
            fullName = GetRuntimeFullName(fullName);

            int pos = fullName.LastIndexOf('.');
            if (pos > 0)
            {
                shortName = fullName.Substring(pos + 1);
            }

            //将BaseEntity当作特殊的类型，映射为GTPEntity
            if (shortName == "BaseEntity")
            {
                // Example: "VALRELIO.Runtime.Metadata.BaseEntity, X" is cut to "BaseEntity", which
                // is then returned as "VALRELIOEntity".
                return "VALRELIOEntity";
            }

            return shortName;
        }

        #endregion


    }
}
