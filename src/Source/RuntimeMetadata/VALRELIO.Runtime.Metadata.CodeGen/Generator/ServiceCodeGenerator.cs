/*
 * Produces two C# files per service from NVelocity templates: "<ClassName>.Readonly.cs" from
 * "facade_service_readonly.vm" and "<ClassName>" plus the C# extension from "service.vm". The
 * folder and both names come from a FacadeServiceHelper built from the service; its NameSpace is
 * passed to the inherited GetOutputDir. The readonly file is written when CanOverride accepts the
 * path with the caller's callback. The other file is written only if no file of that name exists
 * in the folder yet, so an existing one is left as it is. GetGeneratedFiles returns both paths, or
 * null if the folder or either name is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers;
using VALRELIO.Runtime.Metadata.Model.Service;
using System.IO;
using NVelocity;
using NVelocity.App;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    internal class ServiceCodeGenerator : AbstractGenerator, IServiceCodeGenerator
    {
        #region IServiceCodeGenerator 成员

        public string[] Generate(IServiceInfo service, string dir, Func<string, bool> overrideCallBack = null)
        {
            List<string> result = new List<string>();
            FacadeServiceHelper facadeServiceHelper = new FacadeServiceHelper(service);
            var context = new VelocityContext();
            string generatedFolder = GetGeneratedFolder(service, dir);
            string fileName = GetGeneratedFacadeServiceFileName(service);
            string serviceFacadeFileName = GetGeneratedServiceFileName(service);
            // One context, holding only the helper, feeds both templates; the service itself is
            // not put into it.
            context.Put("helper", facadeServiceHelper);
            if (CanOverride(Path.Combine(generatedFolder, fileName), overrideCallBack))
            {
                result.Add(Generate(context, AbstractGenerator.nsPrefix+"facade_service_readonly.vm", generatedFolder, fileName));
            }
            // Tests the same path that GetGeneratedServiceFileName builds, and does not consult
            // overrideCallBack, so an existing service file is never regenerated here.
            if (!File.Exists(Path.Combine(generatedFolder, facadeServiceHelper.ClassName + AbstractGenerator.CS_FILE_EXTENSION)))
            {
                result.Add(Generate(context, AbstractGenerator.nsPrefix + "service.vm", generatedFolder, serviceFacadeFileName));
            }
            return result.ToArray();
        }

        public string[] GetGeneratedFiles(IServiceInfo service, string dir)
        {
            FacadeServiceHelper facadeServiceHelper = new FacadeServiceHelper(service);
            string generatedFolder = GetGeneratedFolder(service, dir);
            string generatedFacadeServiceFileName = GetGeneratedFacadeServiceFileName(service);
            string generatedServiceFileName = GetGeneratedServiceFileName(service);
            if (!string.IsNullOrWhiteSpace(generatedFolder) && !string.IsNullOrWhiteSpace(generatedFacadeServiceFileName) && !string.IsNullOrWhiteSpace(generatedServiceFileName))
            {
                return new string[] { Path.Combine(generatedFolder, generatedFacadeServiceFileName), Path.Combine(generatedFolder, generatedServiceFileName) };
            }
            return null;
        }

        #endregion
        /// <summary>
        /// Each private helper builds its own FacadeServiceHelper from the service; a null service
        /// or a blank Namespace gives null.
        /// </summary>
        private string GetGeneratedFolder(IServiceInfo service, string dir)
        {
            if (service == null || string.IsNullOrWhiteSpace(service.Namespace))
            {
                return null;
            }
            FacadeServiceHelper facadeServiceHelper = new FacadeServiceHelper(service);
            return GetOutputDir(dir, facadeServiceHelper.NameSpace);
        }

        private string GetGeneratedFacadeServiceFileName(IServiceInfo service)
        {
            if (service == null || string.IsNullOrWhiteSpace(service.Name))
            {
                return null;
            }
            FacadeServiceHelper facadeServiceHelper = new FacadeServiceHelper(service);
            if (facadeServiceHelper == null || string.IsNullOrWhiteSpace(facadeServiceHelper.ClassName))
            {
                return null;
            }
            // Example: a ClassName of "OrderService" gives "OrderService.Readonly.cs", which sits
            // beside the "OrderService" file built by GetGeneratedServiceFileName.
            return facadeServiceHelper.ClassName + ".Readonly.cs";
        }
        private string GetGeneratedServiceFileName(IServiceInfo service)
        {
            if (service == null || string.IsNullOrWhiteSpace(service.Name))
            {
                return null;
            }
            FacadeServiceHelper facadeServiceHelper = new FacadeServiceHelper(service);
            if (facadeServiceHelper == null || string.IsNullOrWhiteSpace(facadeServiceHelper.ClassName))
            {
                return null;
            }
            return facadeServiceHelper.ClassName + AbstractGenerator.CS_FILE_EXTENSION;
        }
    }
}
