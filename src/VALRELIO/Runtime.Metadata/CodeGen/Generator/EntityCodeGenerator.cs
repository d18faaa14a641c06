/*
 * Renders C# source for one entity from NVelocity templates. It produces a readonly file that can
 * be regenerated and an editable file, both for the entity class and for its service.
 * GenerateEntity and GenerateService each build a VelocityContext, get the target folder and file
 * names from the private path helpers, and pass each template to the base Generate, collecting the
 * returned paths. The readonly file is rewritten whenever CanOverride allows it. The editable file
 * is produced only when nothing exists at its path, so edits made there survive later runs.
 * GetGeneratedEntityFiles and GetGeneratedServiceFiles reuse the same helpers to report the
 * expected paths without rendering anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NVelocity;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    /// <summary>
    /// 实体代码生成器
    /// </summary>
    class EntityCodeGenerator : AbstractGenerator, IEntityCodeGenerator
    {
        /// <summary>
        /// 生成实体代码文件
        /// </summary>
        /// <param name="entity">数据实体对象</param>
        /// <param name="dir">目标目录</param>
        /// <param name="overrideCallBack">是否覆盖现有文件</param>
        /// <returns>返回文件</returns>
        public string[] GenerateEntity(IEntityInfo entity, string dir, Func<string, bool> overrideCallBack = null)
        {
            // Collects the path returned by each Generate call; it stays empty when both files are
            // skipped, so an empty array means nothing was rendered.
            var fs = new List<string>();
            var context = new VelocityContext();
            // Templates see the helper under "helper" and the entity under "entity"; the same
            // context serves both templates below.
            context.Put("helper", new GDOGeneratorHelper());
            context.Put("entity", entity);

            // Example: with Namespace "Shop.Model" and Name "Order", the folder comes from
            // GetOutputDir(dir, "Shop.Model.Entities") and the names are "Order.Readonly.cs" and
            // "Order" plus CS_FILE_EXTENSION.
            string outputFolder = this.GetGeneratedEntityFolder(entity, dir);
            string readonlyFileName = this.GetGeneratedEntityReadonlyFileName(entity);
            string fileName = this.GetGeneratedEntityFileName(entity);

            // Whether the readonly part is rendered is decided by CanOverride from its full path
            // and the optional callback.
            if (CanOverride(Path.Combine(outputFolder, readonlyFileName), overrideCallBack))
            {
                fs.Add(this.Generate(context, nsPrefix + "entity_readonly.vm", outputFolder, readonlyFileName));
            }
            //增加文件断存在时不再生成文件
            if (!File.Exists(Path.Combine(outputFolder, entity.Name + AbstractGenerator.CS_FILE_EXTENSION)))
            {
                // Reached only when no file named entity.Name plus CS_FILE_EXTENSION exists, which
                // is the same name GetGeneratedEntityFileName returns; the callback is not
                // consulted, so an existing editable file is never replaced here.
                fs.Add(this.Generate(context, nsPrefix + "entity.vm", outputFolder, fileName));
            }

            return fs.ToArray();
        }

        /// <summary>
        /// 生成实体服务代码文件
        /// </summary>
        /// <param name="entity">数据实体对象</param>
        /// <param name="dir">目标目录</param>
        /// <param name="overrideCallBack">是否覆盖现有文件</param>
        /// <returns>返回文件</returns>
        public string[] GenerateService(IEntityInfo entity, string dir, Func<string, bool> overrideCallBack = null)
        {
            var fs = new List<string>();
            // Unlike GenerateEntity, no "entity" key is put into this context; the helper chosen
            // below is built from the entity instead.
            var context = new VelocityContext();

            // Example: Namespace "Shop.Model" and Name "Order" give GetOutputDir(dir,
            // "Shop.Model.Services") with "OrderService.Readonly.cs" and "OrderService.cs".
            string outputFolder = this.GetGeneratedServiceFolder(entity, dir);
            string readonlyFileName = this.GetGeneratedServiceReadonlyFileName(entity);
            string fileName = this.GetGeneratedServiceFileName(entity);

            // Persistent entities flagged IsAbstracted get ComplexServiceHelper and
            // complex_service_readonly.vm; every other entity, including one that is not an
            // IPersistentEntityInfo, takes the simple branch, and both branches render the
            // editable file from the shared service.vm.
            if (entity is IPersistentEntityInfo && ((IPersistentEntityInfo)entity).IsAbstracted) {
                var helper = new ComplexServiceHelper(entity);
                context.Put("helper", helper);
                if (CanOverride(Path.Combine(outputFolder, readonlyFileName), overrideCallBack))
                {
                    fs.Add(this.Generate(context, nsPrefix + "complex_service_readonly.vm", outputFolder, readonlyFileName));
                }
                // The literal "Service.cs" matches GetGeneratedServiceFileName, so this checks the
                // same file later passed to Generate; an existing one is left untouched whatever
                // the callback would say.
                if (!File.Exists(Path.Combine(outputFolder, entity.Name + "Service.cs")))
                {
                    fs.Add(this.Generate(context, nsPrefix + "service.vm", outputFolder, fileName));
                }
            }
            else {
                var helper = new SimpleServiceHelper(entity);
                context.Put("helper", helper);
                if (CanOverride(Path.Combine(outputFolder, readonlyFileName), overrideCallBack))
                {
                    fs.Add(this.Generate(context, nsPrefix + "simple_service_readonly.vm", outputFolder, readonlyFileName));
                }
                // Same existence rule as the complex branch, so only the readonly template differs
                // between the two branches.
                if (!File.Exists(Path.Combine(outputFolder, entity.Name + "Service.cs")))
                {
                    fs.Add(this.Generate(context, nsPrefix + "service.vm", outputFolder, fileName));
                }
            }
            return fs.ToArray();
        }

        /// <summary>
        /// 查询实体生成后的代码文件
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="dir">生成源码的根目录</param>
        /// <returns>返回实体生成的代码文件</returns>
        public string[] GetGeneratedEntityFiles(IEntityInfo entity, string dir)
        {
            // Returns null rather than throwing on missing input, so callers must treat null
            // separately from an array of paths.
            if (entity == null || string.IsNullOrWhiteSpace(dir))
            {
                return null;
            }

            string outputFolder = this.GetGeneratedEntityFolder(entity, dir);
            string readonlyFileName = this.GetGeneratedEntityReadonlyFileName(entity);
            string fileName = this.GetGeneratedEntityFileName(entity);

            // The helpers return null when Namespace or Name is blank, so any part that cannot be
            // resolved makes the whole result null.
            if (string.IsNullOrWhiteSpace(outputFolder) || string.IsNullOrWhiteSpace(readonlyFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            // Paths are computed, not checked on disk; the readonly file comes first and the
            // editable file second.
            return new[] { Path.Combine(outputFolder, readonlyFileName), Path.Combine(outputFolder, fileName) };
        }

        /// <summary>
        /// 查询实体生成后的代码文件
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="dir">生成源码的根目录</param>
        /// <returns>返回实体生成的代码文件</returns>
        public string[] GetGeneratedServiceFiles(IEntityInfo entity, string dir)
        {
            if (entity == null || string.IsNullOrWhiteSpace(dir))
            {
                return null;
            }

            string outputFolder = this.GetGeneratedServiceFolder(entity, dir);
            string readonlyFileName = this.GetGeneratedServiceReadonlyFileName(entity);
            string fileName = this.GetGeneratedServiceFileName(entity);

            if (string.IsNullOrWhiteSpace(outputFolder) || string.IsNullOrWhiteSpace(readonlyFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            return new[] { Path.Combine(outputFolder, readonlyFileName), Path.Combine(outputFolder, fileName) };
        }

        /// <summary>
        /// 获取生成实体实现代码的文件夹
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="dir">代码生成的根目录</param>
        /// <returns>返回生成文件夹的路径</returns>
        private string GetGeneratedEntityFolder(IEntityInfo entity, string dir)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Namespace) || string.IsNullOrWhiteSpace(dir))
            {
                return null;
            }

            // The ".Entities" suffix is appended to the namespace before it is passed with dir to
            // GetOutputDir; EnumCodeGenerator uses the same suffix, so enums land beside entities.
            return this.GetOutputDir(dir, entity.Namespace + ".Entities");
        }

        /// <summary>
        /// 获取生成实体服务代码的文件夹
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="dir">代码生成的根目录</param>
        /// <returns>返回生成文件夹的路径</returns>
        private string GetGeneratedServiceFolder(IEntityInfo entity, string dir)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Namespace) || string.IsNullOrWhiteSpace(dir))
            {
                return null;
            }

            return this.GetOutputDir(dir, entity.Namespace + ".Services");
        }

        /// <summary>
        /// 获取生成生成实体实现的代码文件名
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回生成生成实体实现的代码文件名</returns>
        private string GetGeneratedEntityFileName(IEntityInfo entity)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Name))
            {
                return null;
            }

            // This is the same name that GenerateEntity probes with File.Exists before rendering
            // entity.vm.
            return entity.Name + AbstractGenerator.CS_FILE_EXTENSION;
        }

        /// <summary>
        /// 获取生成生成实体抽象类的代码文件名
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回生成生成实体实现的代码文件名</returns>
        private string GetGeneratedEntityReadonlyFileName(IEntityInfo entity)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Name))
            {
                return null;
            }

            // The ".Readonly.cs" suffix keeps the regenerated part apart from the editable file of
            // the same entity.
            return entity.Name + ".Readonly.cs";
        }

        /// <summary>
        /// 获取生成生成实体服务实现的代码文件名
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回生成生成实体实现的代码文件名</returns>
        private string GetGeneratedServiceFileName(IEntityInfo entity)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Name))
            {
                return null;
            }

            return entity.Name + "Service.cs";
        }
        /// <summary>
        /// 获取生成生成实体服务实现的代码文件名
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回生成生成实体实现的代码文件名</returns>
        private string GetGeneratedServiceReadonlyFileName(IEntityInfo entity)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Name))
            {
                return null;
            }

            // Shares the "Service" stem with GetGeneratedServiceFileName, so both service files
            // sort together in the folder.
            return entity.Name + "Service.Readonly.cs";
        }
    }
}
