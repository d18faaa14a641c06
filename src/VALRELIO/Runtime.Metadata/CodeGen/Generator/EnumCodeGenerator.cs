/*
 * Renders one enum's C# source from the enum.vm template into a single file and reports where that
 * file is expected. Generate and GetGeneratedFiles both take the path from GetGeneratedFolder and
 * GetGeneratedFileName, so the two always agree; the file is rendered only when CanOverride
 * permits it for that path.
 */
using System.Collections.Generic;
using System.IO;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata.Model.Enums;
using NVelocity;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    /// <summary>
    /// 枚举代码生成器
    /// </summary>
    class EnumCodeGenerator : AbstractGenerator, IEnumCodeGenerator
    {
        /// <summary>
        /// 生成枚举代码文件
        /// </summary>
        /// <param name="enumInfo">枚举对象</param>
        /// <param name="dir">目标目录</param>
        /// <param name="overrideCallBack">是否覆盖现有文件</param>
        /// <returns>返回文件</returns>
        public string[] Generate(IEnumInfo enumInfo, string dir, System.Func<string, bool> overrideCallBack = null)
        {
            // Stays empty when CanOverride refuses, so an empty array means nothing was rendered.
            var fs = new List<string>();
            var context = new VelocityContext();
            context.Put("helper", new GDOGeneratorHelper());
            // Uses the same helper type as entity generation, with the enum exposed to the
            // template under "enum".
            context.Put("enum", enumInfo);

            string outputFolder = this.GetGeneratedFolder(enumInfo, dir);
            string tempName = this.GetGeneratedFileName(enumInfo);
            
            if (CanOverride(Path.Combine(outputFolder, tempName), overrideCallBack))
            {
                fs.Add(this.Generate(context, nsPrefix + "enum.vm", outputFolder, tempName));
            }
            
            return fs.ToArray();
        }

        /// <summary>
        /// 查询枚举生成后的代码文件
        /// </summary>
        /// <param name="enumInfo">实体</param>
        /// <param name="dir">生成源码的根目录</param>
        /// <returns>返回实体生成的代码文件</returns>
        public string[] GetGeneratedFiles(IEnumInfo enumInfo, string dir)
        {
            string outputFolder = this.GetGeneratedFolder(enumInfo, dir);
            string tempName = this.GetGeneratedFileName(enumInfo);

            // Null when enumInfo is null or its Namespace or Name is blank; otherwise one path,
            // whether or not the file exists.
            if (string.IsNullOrWhiteSpace(outputFolder) ||  string.IsNullOrWhiteSpace(tempName) )
            {
                return null;
            }

            return new[] { Path.Combine(outputFolder, tempName) };
        }

        /// <summary>
        /// 获取生成枚举实现代码的文件夹
        /// </summary>
        /// <param name="enumInfo">实体</param>
        /// <param name="dir">代码生成的根目录</param>
        /// <returns>返回生成文件夹的路径</returns>
        private string GetGeneratedFolder(IEnumInfo enumInfo, string dir)
        {
            // Unlike the entity folder helper, dir is not checked here and goes to GetOutputDir as
            // given.
            if (enumInfo == null || string.IsNullOrWhiteSpace(enumInfo.Namespace))
            {
                return null;
            }

            // Example: Namespace "Shop.Model" gives "Shop.Model.Entities", the same folder the
            // entity classes of that namespace use.
            return this.GetOutputDir(dir, enumInfo.Namespace + ".Entities");
        }
        /// <summary>
        /// 获取生成实体实现的代码文件名
        /// </summary>
        /// <param name="enumInfo">实体</param>
        /// <returns>返回生成生成实体文件名</returns>
        private string GetGeneratedFileName(IEnumInfo enumInfo)
        {
            if (enumInfo == null || string.IsNullOrWhiteSpace(enumInfo.Name))
            {
                return null;
            }
            // Example: Name "OrderStatus" gives "OrderStatus" plus CS_FILE_EXTENSION.
            return enumInfo.Name + AbstractGenerator.CS_FILE_EXTENSION;
        }

    }
}
