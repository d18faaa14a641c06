/*
 * Generates one C# entity class file per entity from the NVelocity "poco.vm" template and reports
 * the path it uses. Generate and GetGeneratedFiles build that path the same way: the folder comes
 * from the entity's Namespace plus ".Entities" passed to the inherited GetOutputDir, and the file
 * name is the entity's Name plus the C# extension. Generate puts a GDOGeneratorHelper and the
 * entity into the template context and renders only when CanOverride accepts the path and
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using System.IO;
using NVelocity;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    internal class PocoCodeGenerator : AbstractGenerator, IPocoCodeGenerator
    {
        #region IPocoCodeGenerator 成员

        public string[] Generate(IEntityInfo entity, string dir, Func<string, bool> overrideCallBack = null)
        {
            List<string> result = new List<string>();

            String nameSpace = GetGeneratedFolder(entity, dir);

            String fileName = GetGeneratedFileName(entity);


            VelocityContext context = new VelocityContext();
            context.Put("helper", new GDOGeneratorHelper());
            context.Put("entity", entity);

            // When CanOverride declines, the result is an empty array, whereas GetGeneratedFiles
            // returns null when the folder or file name can't be formed.
            if (CanOverride(Path.Combine(nameSpace, fileName), overrideCallBack))
            {
                result.Add(Generate(context, AbstractGenerator.nsPrefix + "poco.vm", nameSpace, fileName));
            }
            return result.ToArray();
        }

        public string[] GetGeneratedFiles(IEntityInfo entity, string dir)
        {
            string generatedFolder = GetGeneratedFolder(entity, dir);
            string generatedFileName = GetGeneratedFileName(entity);
            if (!string.IsNullOrWhiteSpace(generatedFolder) && !string.IsNullOrWhiteSpace(generatedFileName))
            {
                return new string[] { Path.Combine(generatedFolder, generatedFileName) };
            }
            return null;
        }

        #endregion

        #region private
        /// <summary>
        /// A null entity or a blank Namespace gives null; otherwise a namespace such as
        /// "Sales.Core" is passed to GetOutputDir as "Sales.Core.Entities".
        /// </summary>
        private string GetGeneratedFolder(IEntityInfo entity, string dir)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Namespace))
            {
                return null;
            }
            return GetOutputDir(dir, entity.Namespace + "." + "Entities");
        }


        private string GetGeneratedFileName(IEntityInfo entity)
        {
            if (entity == null || string.IsNullOrWhiteSpace(entity.Name))
            {
                return null;
            }
            return entity.Name + AbstractGenerator.CS_FILE_EXTENSION;
        }
        #endregion
    }
}
