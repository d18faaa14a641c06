/*
 * Base class for template-driven generators. Generate loads an NVelocity template through
 * GetTemplate, opens a UTF-8 writer through GetFileWriter, and merges a VelocityContext into the
 * target file. Template and I/O failures are logged and rethrown. CanOverride lets callers decide
 * whether an existing file may be replaced, and GetOutputDir creates a sub-folder named after the
 * last segment of a dotted name.
 */
using System;
using System.IO;
using System.Text;
using VALRELIO.Runtime.Common.Logging;
using NVelocity;
using NVelocity.App;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    internal abstract class AbstractGenerator
    {
        protected const string CS_FILE_EXTENSION = ".cs";
        protected const string XML_FILE_EXTENSION = ".ibm.xml";
        protected const string RESX_FILE_EXTENSION = ".resx";

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<AbstractGenerator>();
        /// <summary>
        /// Ends with a dot, so a template file name can be appended directly to form a name under
        /// the factory's Templates namespace.
        /// </summary>
        protected static string nsPrefix = typeof(CodeGeneratorFactory).Namespace + ".Templates.";

        /// <summary>
        /// Writes to dir/outputName and replaces any existing file without consulting CanOverride,
        /// so callers check that first. Each listed failure is logged with a short tag and rethrown
        /// with throw;, which keeps the original stack trace.
        /// </summary>
        protected string Generate(VelocityContext context, string templateName, string dir, string outputName)
        {
            Template template = GetTemplate(templateName);
            string fullFileName = Path.Combine(dir, outputName);
            try
            {
                using (var writer = GetFileWriter(fullFileName))
                {
                    template.Merge(context, writer);
                    writer.Flush();
                }
            }
            catch (NVelocity.Exception.ResourceNotFoundException rnfe)
            {
                logger.WriteExceptionLog(rnfe, "template not found");
                throw;
            }
            catch (NVelocity.Exception.ParseErrorException pee)
            {
                //syntax error : problem parsing template
                logger.WriteExceptionLog(pee, "template parse error");
                throw;
            }
            catch (NVelocity.Exception.MethodInvocationException mie)
            {
                //something invoked in the template threw an exception
                logger.WriteExceptionLog(mie, "method invocation error");
                throw;
            }
            catch (System.IO.IOException ioe)
            {
                logger.WriteExceptionLog(ioe, "io error");
                throw;
            }

            return fullFileName;
        }

        /// <summary>
        /// 文件不存在，或调用方同意覆盖现有文件时，才生成该文件
        /// </summary>
        protected static bool CanOverride(string fullFileName, Func<string, bool> overrideCallBack)
        {
            // Order matters. With no callback the file is always written, and a missing file is
            // written without asking. The callback runs only for an existing file, and its return
            // value decides.
            return overrideCallBack == null || !File.Exists(fullFileName) || overrideCallBack(fullFileName);
        }

        protected string GetOutputDir(string dir, string nameSpace)
        {
            // Keeps only the text after the last dot, so "A.B.Views" gives dir/Views. A name with
            // no dot has LastIndexOf -1, so the whole name is kept.
            string path = Path.Combine(dir, nameSpace.Substring(nameSpace.LastIndexOf(".") + 1));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        protected virtual Template GetTemplate(string name)
        {
            Template retval = null;
            try
            {
                // Any failure leaves retval null. An ObjectDisposedException is swallowed without
                // logging.
                retval = Velocity.GetTemplate(name, "UTF-8");
            }
            catch (ObjectDisposedException)
            {
                //观察到有时候GetTemplate方法会抛出ObjectDisposedException，忽略掉这个异常
            }
            catch (NVelocity.Exception.ResourceNotFoundException rnfe)
            {
                logger.WriteExceptionLog(rnfe, "template not found");
            }
            catch (NVelocity.Exception.ParseErrorException pee)
            {
                //syntax error : problem parsing template
                logger.WriteExceptionLog(pee, "template parse error");
            }
            catch (Exception e)
            {
                logger.WriteExceptionLog(e, "Get template error");
            }
            return retval;
        }

        protected TextWriter GetFileWriter(string fullFileName)
        {
            try
            {
                // Passing false overwrites the file rather than appending. Only
                // FileNotFoundException becomes a null result. Other I/O errors, such as a missing
                // directory, propagate to Generate's IOException handler.
                return new StreamWriter(fullFileName, false, Encoding.UTF8);
            }
            catch (FileNotFoundException fnfe)
            {
                logger.WriteExceptionLog(fnfe, "file not found");
            }
            return null;
        }
    }
}
