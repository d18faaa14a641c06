/*
 * Holds the one-time NVelocity setup that every code generator needs, and creates the generators.
 * Init registers two resource loaders, embedded assembly resources first and then files, sets
 * UTF-8 encodings and the shared macro libraries, and calls Velocity.Init. Every Get*Generator
 * method calls Init before it builds its generator, so templates can be resolved from the first
 * generator onward. Velocity's configuration is global, so this setup is shared by all generators.
 */
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Metadata.CodeGen.Generator;
using VALRELIO.Runtime.Metadata.CodeGen.Resources;
using VALRELIO.Runtime.Metadata.Engine;
using NVelocity.App;
using System;
using System.IO;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
    public class CodeGeneratorFactory
    {
        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<CodeGeneratorFactory>();
        /// <summary>
        /// Shared across the process, and set to true on the first Init call.
        /// </summary>
        private static bool _inited = false;
        /// <summary>
        /// Appended to the system and user directories in GetPageGenerator to find page layout
        /// templates on disk.
        /// </summary>
        public const string PageVmPath = "/Templates/Page/Layout/Vm";

        public string COMM_VM_PATH
        {
            get
            {
                return typeof(CodeGeneratorFactory).Namespace + ".Templates.Page.";
            }
        }

        public static void Init()
        {
            if (_inited)
            {
                return;
            }
            // The flag is set before configuration runs, so an exception is logged once and
            // initialization is not attempted again.
            _inited = true;
            try
            {
                // Loaders are listed in this order, so a template embedded in the assembly is
                // looked up before one from the file paths.
                Velocity.SetProperty("resource.loader", "assembly, file");
                // The assembly-qualified name contains commas. They are replaced with semicolons
                // so the property is not read as a comma-separated list.
                Velocity.SetProperty("assembly.resource.loader.class", typeof(AssemblyResourceLoader).AssemblyQualifiedName.Replace(',', ';'));
                // The "asm:" prefix and bare module file name match what
                // AssemblyResourceLoader.LoadAssembly requires. The name is resolved there against
                // the executing assembly's folder.
                Velocity.SetProperty("assembly.resource.loader.path", "asm:" + typeof(AssemblyResourceLoader).Assembly.ManifestModule.Name);
                Velocity.AddProperty("input.encoding", "UTF-8");
                Velocity.AddProperty("output.encoding", "UTF-8");

                string[] commVms = new string[] 
                { 
                    "Comm.vm",
                    "CreateDataSource.vm",
                    "CreateToolBarView.vm",
                    "CreateEntityView.vm",
                    "CreateGridView.vm",
                };

                foreach (string vm in commVms)
                {
                    // Each shared macro file is added as its own velocimacro.library value under
                    // PageCodeGenerator.COMM_VM_PATH.
                    Velocity.AddProperty("velocimacro.library", PageCodeGenerator.COMM_VM_PATH + vm);
                }

                Velocity.Init();
            }
            catch (Exception e)
            {
                logger.WriteExceptionLog(e, "初始化Velocity环境变量时出错");
            }
        }

        public static void AddVmPath(string vmPath)
        {
            // Directories that do not exist are skipped without error.
            if (Directory.Exists(vmPath))
            {
                Velocity.AddProperty("file.resource.loader.path", vmPath);
            }
        }

        public static IEntityCodeGenerator GetEntityGenerator(IMetadataEngine engine)
        {
            Init();
            return new EntityCodeGenerator();
        }

        public static IEnumCodeGenerator GetEnumGenerator(IMetadataEngine engine)
        {
            Init();
            return new EnumCodeGenerator();
        }

        public static IServiceCodeGenerator GetServiceGenerator(IMetadataEngine engine)
        {
            Init();
            return new ServiceCodeGenerator();
        }

        public static IPageCodeGenerator GetPageGenerator(string sysDir, string userDir, string[] localLanguageSettings)
        {
            // Both template directories are added before Init, so on the first call they are
            // already in the configuration that Velocity.Init reads.
            AddVmPath(sysDir + PageVmPath);
            AddVmPath(userDir + PageVmPath);
            Init();
            return new PageCodeGenerator(sysDir, userDir, localLanguageSettings);
        }

        public static INamedSqlCodeGenerator GetNamedSqlGenerator(IMetadataEngine engine)
        {
            Init();
            return new NamedSqlCodeGenerator();
        }

        public static IServerResourceGenerator GetServerResourceGenerator(IMetadataEngine engine)
        {
            Init();
            return new ServerResourceGenerator();
        }

        public static IClientResourceGenerator GetClientResourceGenerator(IMetadataEngine engine)
        {
            Init();
            return new ClientResourceGenerator();
        }
        public static IPocoCodeGenerator GetPocoGenerator(IMetadataEngine engine)
        {
            Init();
            return new PocoCodeGenerator();
        }
    }
}
