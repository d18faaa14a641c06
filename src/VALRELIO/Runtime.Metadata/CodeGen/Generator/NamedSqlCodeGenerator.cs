/*
 * Turns one named-SQL definition into a C# utility class rendered from namedsql.vm, and separately
 * into XML handed to a callback the caller supplies. Generate and GetGeneratedFiles share
 * GetGeneratedFolder and GetGeneratedFileName, so the reported path matches the rendered one. The
 * XML path takes no directory and leaves what happens to the output to the callback.
 */
using System.Collections.Generic;
using System.IO;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using NVelocity;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    /// <summary>
    /// SQL命名代码生成器
    /// </summary>
    internal class NamedSqlCodeGenerator : AbstractGenerator, INamedSqlCodeGenerator
    {
        /// <summary>
        /// 生成SQL命名代码文件
        /// </summary>
        /// <param name="namedsql">命名SQL</param>
        /// <param name="dir">目标目录</param>
        /// <param name="overrideCallBack">是否覆盖现有文件</param>
        /// <returns>返回文件</returns>
        public string[] Generate(INamedSqlInfo namedsql, string dir, System.Func<string, bool> overrideCallBack = null)
        {
            var fs = new List<string>();
            var context = new VelocityContext();
            // The helper is built from the same namedsql that templates also see directly under
            // "namedsql".
            context.Put("helper", new NamedSqlGeneratorHelper(namedsql));
            context.Put("namedsql", namedsql);
 
            string outputFolder = this.GetGeneratedFolder(namedsql, dir);
            string fileName = this.GetGeneratedFileName(namedsql);

           
            // Only one file is produced per named SQL and, unlike entities, there is no separate
            // editable file; it is rewritten only when CanOverride allows.
            if (CanOverride(Path.Combine(outputFolder, fileName), overrideCallBack))
            {
                fs.Add(this.Generate(context, nsPrefix + "namedsql.vm", outputFolder, fileName));
            }
            // An empty array means CanOverride refused and nothing was rendered.
            return fs.ToArray();
        }

        /// <summary>
        /// 产生命名Sql的Xml文件
        /// </summary>
        /// <param name="callback"></param>
        public void GenerateNamedSqlXml(INamedSqlInfo namedsql, System.Action<string, Stream> callback)
        {
            // A new NamedSqlXmlGenerator is created for each call, and the callback is passed to
            // GeneratorXml, which decides when to invoke it with a string and a Stream.
            var xmlGenerator = new NamedSqlXmlGenerator(namedsql);
            xmlGenerator.GeneratorXml(callback);
        }

        /// <summary>
        /// 查询SQL命名生成后的代码文件
        /// </summary>
        /// <param name="namedsql">命名SQL</param>
        /// <param name="dir">生成源码的根目录</param>
        /// <returns>返回实体生成的代码文件</returns>
        public string[] GetGeneratedFiles(INamedSqlInfo namedsql, string dir)
        {
            string outputFolder = this.GetGeneratedFolder(namedsql, dir);
            string fileName = this.GetGeneratedFileName(namedsql);

            // Null when namedsql is null or its Namespace or Name is blank; otherwise one path,
            // which is not checked on disk.
            if (string.IsNullOrWhiteSpace(outputFolder) || string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            return new[] { Path.Combine(outputFolder, fileName) };
        }

        /// <summary>
        /// 获取生成SQL命名实现代码的文件夹
        /// </summary>
        /// <param name="namedsql">命名</param>
        /// <param name="dir">代码生成的根目录</param>
        /// <returns>返回生成文件夹的路径</returns>
        private string GetGeneratedFolder(INamedSqlInfo namedsql, string dir)
        {
            if (namedsql == null || string.IsNullOrWhiteSpace(namedsql.Namespace))
            {
                return null;
            }

            // Example: Namespace "Shop.Model" and Name "Orders" give GetOutputDir(dir,
            // "Shop.Model.Utils") and the file "OrdersUtils.cs".
            return this.GetOutputDir(dir, string.Format("{0}.{1}", namedsql.Namespace, "Utils"));
        }

        /// <summary>
        /// 获取生成SQL命名实现的代码文件名
        /// </summary>
        /// <param name="namedsql">命名SQL</param>
        /// <returns>返回生成SQL命名实现的代码文件名</returns>
        private string GetGeneratedFileName(INamedSqlInfo namedsql)
        {
            if (namedsql == null || string.IsNullOrWhiteSpace(namedsql.Name))
            {
                return null;
            }

            // The "Utils" suffix is appended directly, so Name "Orders" becomes "OrdersUtils.cs"
            // with no separator.
            return namedsql.Name + "Utils.cs";
        }

    }
}
