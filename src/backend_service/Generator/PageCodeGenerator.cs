/*
 * Generates the client and server files for one page from NVelocity templates: ASPX or JSX markup,
 * action scripts, per-culture resource files, copied icons and action libraries, and controller
 * classes. Each public generator builds a VelocityContext that exposes the page as "Page" and the
 * shared PageGeneratorHelper as "PageHelper", merges a template, then post-processes the output
 * with string replacement and Sgml HTML formatting. The helper is one instance reused across
 * calls, so ReInitFields is called before a page is rendered. The GetGenerated* methods rebuild
 * the same output paths without writing anything.
 */
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.UI;
using NVelocity;
using NVelocity.Context;
using NVelocity.Runtime;
using Sgml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    internal class PageCodeGenerator : AbstractGenerator, IPageCodeGenerator
    {
        /// <summary>
        /// Set by each GenerateWebResource call and read afterwards by CreateResource, so resource
        /// file names follow the mode of the last web-resource generation.
        /// </summary>
        private bool isSeperate = false;
        private readonly PageGeneratorHelper pageHelper;
        /// <summary>
        /// Stays at the system defaults unless the constructor receives a non-empty array; its
        /// first entry also decides which culture gets the neutral .resx file.
        /// </summary>
        private string[] languageSetting = SystemInfo.DEFAULT_LANGUAGES;

        /// <summary>
        /// 系统默认的路径
        /// </summary>
        private string SysDir;
        /// <summary>
        /// 项目的目录
        /// </summary>
        private string UserDir;
        private IList<string> ResPath = new List<string>();

        public PageCodeGenerator(string sysDir, string userDir, string[] localLanguageSettings)
        {
            SysDir = sysDir;
            UserDir = userDir;
            // The helper receives the settings exactly as passed, even when they are null or empty
            // and this class falls back to the defaults.
            pageHelper = new PageGeneratorHelper(localLanguageSettings);
            if (localLanguageSettings != null && localLanguageSettings.Length > 0)
            {
                languageSetting = localLanguageSettings;
            }
        }

        public static string COMM_VM_PATH
        {
            // Prefix that is joined with template file names such as "Page.vm", taken from the
            // factory type's namespace.
            get { return (typeof(CodeGeneratorFactory)).Namespace + ".Templates.Page."; }
        }

        public string[] GenerateController(IPageInfo pageInfo, string dir)
        {
            dir = this.GetOutputDir(dir, "Controllers");
            VelocityContext context = new VelocityContext();
            context.Put("Page", pageInfo);
            context.Put("PageHelper", this.pageHelper);

            string uiControllerFile = Path.Combine(dir, pageInfo.Name + "UIController.cs");
            // The editable UIController.cs is only generated when it does not exist yet, so code
            // written into it survives regeneration; the Readonly partial below is overwritten
            // every time.
            if (!File.Exists(uiControllerFile))
            {
                uiControllerFile = this.Generate(context, PageCodeGenerator.COMM_VM_PATH + "Controller.vm", dir, pageInfo.Name + "UIController.cs");
            }

            string readonlyControllerFile = this.Generate(context, PageCodeGenerator.COMM_VM_PATH + "Controller_Readonly.vm", dir, pageInfo.Name + "UIController.Readonly.cs");
            return new string[] { uiControllerFile, readonlyControllerFile };
        }
        public string[] GenerateWebResource(IPageInfo pageInfo, string projectFolder, bool _isSeperate, Action<string[]> removeInvalidNode)
        {
            // The flag is copied onto the helper as well as kept here, and the helper's per-page
            // state is reset before any template reads it.
            isSeperate = _isSeperate;
            pageHelper.IsSeperate = _isSeperate;
            pageHelper.ReInitFields();
            // Output goes to a folder path built from the namespace plus the page name, e.g.
            // namespace "A.B" and page "Order" give A/B/Order under the project folder.
            string relatedDir = Path.Combine(pageInfo.Namespace.Replace('.', Path.DirectorySeparatorChar), pageInfo.Name);
            string dir = GetOutputDir(projectFolder, relatedDir);

            VelocityContext context = new VelocityContext();
            context.Put("Page", pageInfo);
            context.Put("PageHelper", this.pageHelper);
            ((PageInfo)pageInfo).ReLoadEnityRules();
            //记录生成文件
            List<string> genratedFilePath = new List<string>();
            // Abstract pages get no markup or resource files, only the action script, icons and
            // action libraries below.
            if (!pageInfo.IsAbstracted)
            {
                string pageHead = "", template = "";
                if (isSeperate)
                {
                    pageHead = pageHelper.BuildPageMainHead(pageInfo);
                    template = "PageAspx.vm";
                }
                else
                {
                    pageHead = pageHelper.BuildHead(pageInfo);
                    template = "Page.vm";
                }
                // The template is merged to disk first, then read back, rewritten and saved over
                // the same file.
                string pagefile = Generate(context, PageCodeGenerator.COMM_VM_PATH + template, dir, pageInfo.Name + ".aspx");
                #region 对aspx的修改操作
                string fileText = "";
                string formatedText = "";
                fileText = File.ReadAllText(pagefile, Encoding.UTF8);
                if (!isSeperate)
                {
                    // In combined mode the icon list goes into the ASPX; in separate mode it goes
                    // into the JSX instead.
                    fileText = fileText.Replace("%CustomIcons%", GetCssIcon());
                }
                formatedText = Sgml.FormatHTML.Format(fileText);
                // The page header is built separately and written in front of the formatted text,
                // so the HTML formatter never processes it.
                System.IO.File.WriteAllText(pagefile, pageHead + formatedText, Encoding.UTF8);  
                #endregion
                genratedFilePath.Add(pagefile);
                //如果是aspx和js不独立
                string jsxFile = System.IO.Path.Combine(dir, pageInfo.Name + ".jsx");
                // A .jsx left over from an earlier separate-mode run is handed to the callback;
                // this method does not delete it itself.
                if (!isSeperate && System.IO.File.Exists(jsxFile))
                {
                    removeInvalidNode(new string[] { jsxFile });
                }
                if (isSeperate)
                {
                    string pageJsxHead = pageHelper.BuildPageSubHead(pageInfo);
                    pagefile = Generate(context, PageCodeGenerator.COMM_VM_PATH + "PageJsx.vm", dir, pageInfo.Name + ".jsx");
                    #region 对jsx的修改操作
                    fileText = File.ReadAllText(pagefile, Encoding.UTF8);
                    fileText = fileText.Replace("%CustomIcons%", GetCssIcon());
                    formatedText = Sgml.FormatHTML.Format(fileText);
                    // Any body tags are stripped from the formatted output, so the JSX file holds
                    // only the fragment after its sub-head.
                    formatedText = formatedText.Replace("<body>", "").Replace("</body>", "");
                    System.IO.File.WriteAllText(pagefile, pageJsxHead + "\r\n" + formatedText, Encoding.UTF8); 
                    #endregion
                    genratedFilePath.Add(pagefile);
                }

                // Resource files are produced only for non-abstract pages, after the markup has
                // been rendered.
                var filePath = CreateResource(context, pageInfo, dir, removeInvalidNode);
                genratedFilePath.AddRange(filePath);
            }
            //处理JavaScript文件,先读取已生成的内容
            var scriptFile = Path.Combine(dir, pageInfo.Name + ".js");
            if (System.IO.File.Exists(scriptFile))
            {
                // The existing script is stored on the helper before JS_Actions.vm overwrites the
                // same file, so the template can reach the previous content.
                pageHelper.OldJS = File.ReadAllText(scriptFile, Encoding.UTF8);
            }
            var scriptPath = Generate(context, PageCodeGenerator.COMM_VM_PATH + "JS_Actions.vm", dir, pageInfo.Name + ".js");
            genratedFilePath.Add(scriptPath);
            //复制小图标
            var copyImagePath = CopyImage(projectFolder);
            genratedFilePath.AddRange(copyImagePath);
            //复制action库
            var actions = CopyActionLib(pageInfo, projectFolder);
            genratedFilePath.AddRange(actions);

            // The list holds the markup, resources, script and only those images and action
            // libraries that were actually copied.
            return genratedFilePath.ToArray();
        }
        /// <summary>
        /// 生成资源文件
        /// </summary>
        /// <param name="VelContext"></param>
        /// <param name="pageInfo"></param>
        /// <param name="dir"></param>
        /// <param name="removeInvalidNode"></param>
        /// <returns></returns>
        private string[] CreateResource(VelocityContext VelContext, IPageInfo pageInfo, string dir, Action<string[]> removeInvalidNode)
        {
            List<string> filePath = new List<string>();
            // Resource files for a page live in an App_LocalResources folder inside the page's own
            // output folder.
            string appLocalResources = GetOutputDir(dir, "App_LocalResources");
            //生成的资源文件地址
            var dirPath = appLocalResources;
            var templeceFile = "CreateResouce.vm";
            var dotStr = ".aspx.";
            if (isSeperate)
            {
                dotStr = ".jsx.";
            }
            string oldResFile = "";
            if (isSeperate)
            {
                oldResFile = System.IO.Path.Combine(appLocalResources, pageInfo.Name + ".aspx.resx");
            }
            else
            {
                 oldResFile = System.IO.Path.Combine(appLocalResources, pageInfo.Name + ".jsx.resx");
            }
           
            if (System.IO.File.Exists(oldResFile))
            {
                var dir1 = new System.IO.DirectoryInfo(appLocalResources);
                var files = dir1.GetFiles();
                var filepaths = files.Select(f => f.FullName).ToArray();
                removeInvalidNode(filepaths);
            }
            foreach (var culture in languageSetting.Select(l => System.Globalization.CultureInfo.GetCultureInfo(l)))
            {
                // The context is shared across iterations, so the previous culture's list is
                // removed before this culture's list is put.
                VelContext.Remove("ResList");
                VelContext.Put("ResList", pageHelper.GetResListByCulture(culture));
                filePath.Add(Generate(VelContext, PageCodeGenerator.COMM_VM_PATH + templeceFile, dirPath,
                     pageInfo.Name + dotStr + culture.Name + PageCodeGenerator.RESX_FILE_EXTENSION));
                // Besides one file per culture, the culture equal to the first language setting
                // also gets a culture-less file. E.g. settings {"zh-CN","en-US"} for page "Order"
                // in combined mode give Order.aspx.zh-CN, Order.aspx.resx and Order.aspx.en-US,
                // each culture file ending in RESX_FILE_EXTENSION. The match needs the setting to
                // equal culture.Name exactly.
                if (languageSetting[0] == culture.Name)
                {
                    filePath.Add(Generate(VelContext, PageCodeGenerator.COMM_VM_PATH + templeceFile, dirPath,
                      pageInfo.Name + dotStr + "resx"));
                }
            }

            return filePath.ToArray();
        }

        /// <summary>
        /// Builds the attribute text that replaces the %CustomIcons% placeholder. E.g. icons
        /// "SYS:a\b.png" and "USER:c.png" yield CustomIcons="['a/b.png','c.png']"; with no icons it
        /// returns an empty string, so the placeholder is simply removed.
        /// </summary>
        private string GetCssIcon()
        {
            string IsIcon = "";
            foreach (string iconStr in pageHelper.ListIconCls)
            {
                string addStr = "'" + iconStr.Replace("\\", "/").Replace("SYS:", "").Replace("USER:", "") + "'";
                if (IsIcon == "")
                {
                    IsIcon = addStr;
                }
                else
                {
                    IsIcon = IsIcon + "," + addStr;
                }
            }
            if (IsIcon == "")
            {
                return "";
            }

            return "CustomIcons=\"[" + IsIcon + "]\"";
        }
        private List<string> CopyImage(string projectFolder)
        {
            List<string> filePath = new List<string>();
            for (int i = 0; i < pageHelper.ListIconCls.Count; i++)
            {
                // Backslashes become the platform separator first, so the prefix checks and paths
                // below work on the converted string.
                string strIcon = pageHelper.ListIconCls[i].Replace('\\', Path.DirectorySeparatorChar);

                // Icons without a USER: or SYS: prefix are looked up under the system Images
                // folder.
                string strIconIndex = Path.Combine(SysDir, "Images", strIcon);
                if (strIcon.Contains("USER:"))
                {
                    strIcon = strIcon.Replace("USER:", "");
                    strIconIndex = Path.Combine(UserDir, "Images", strIcon);
                }
                else if (strIcon.Contains("SYS:"))
                {
                    strIcon = strIcon.Replace("SYS:", "");
                    strIconIndex = Path.Combine(SysDir, "Images", strIcon);
                }
                string fileindex = Path.Combine(GetOutputDir(projectFolder, Path.Combine("Common", "Images")), strIcon);
                // Only icons with a subfolder part need the nested target directory created. The
                // index must be greater than zero, so a path starting with a separator is skipped.
                if (strIcon.IndexOf(Path.DirectorySeparatorChar) > 0)
                {
                    string dir = fileindex.Substring(0, fileindex.LastIndexOf(Path.DirectorySeparatorChar));
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }
                // An icon is copied only when the source exists and the target does not, so
                // existing project images are never replaced, and only newly copied paths are
                // returned.
                if (File.Exists(strIconIndex) && !File.Exists(fileindex))
                {
                    File.Copy(strIconIndex, fileindex, true);
                    filePath.Add(fileindex);
                }
            }
            return filePath;
        }
        private List<string> CopyActionLib(IPageInfo pageInfo,string projectFolder)
        {
            List<string> filePath = new List<string>();
            // Pages whose ResourceAction property value is not a ResourceAction get no libraries
            // copied and an empty list.
            var resouceActions = pageInfo.Properties["ResourceAction"].Value as ResourceAction;
            if(resouceActions == null)
            {
                return filePath;
            }
            if(!String.IsNullOrEmpty(this.SysDir))
            {
               CopyActionByPath(projectFolder, filePath, resouceActions, SysDir);
            }
            // User libraries are copied after system ones with overwrite on, so a library present
            // in both folders ends up as the user version, and its path is listed twice.
            if (!String.IsNullOrEmpty(this.UserDir))
            {
                CopyActionByPath(projectFolder, filePath, resouceActions, UserDir);
            }
            return filePath;
        }
        private void CopyActionByPath(string projectFolder,List<string> filePath, ResourceAction resActions,string resDir)
        {
          string path = System.IO.Path.Combine(resDir, "Actions");
            // A resource root without an Actions folder contributes nothing.
            if(!System.IO.Directory.Exists(path))
            {
                return;
            }
            string strActionDir = GetOutputDir(projectFolder, Path.Combine("Common", "Actions"));
            foreach(AbstractResLibItem resLib in resActions.Items)
            {
                // Library names lose their SYS:/USER: prefix and gain ".js", e.g. "USER:grid" is
                // looked for as grid.js. Names that are missing in this folder are skipped
                // silently.
                string fileName = resLib.LibraryName.Replace("SYS:","").Replace("USER:","")+".js";
                string srcPath = Path.Combine(path, fileName);
                if(System.IO.File.Exists(srcPath))
                {
                    string distPath = Path.Combine(strActionDir, fileName);
                    System.IO.File.Copy(srcPath,distPath,true);
                    filePath.Add(distPath);
                }
            }
        }
        #region //结果返回

        /// <summary>
        /// 获取页面相关资源代码文件，并传出
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="targetDir"></param>
        /// <param name="isSeperate"></param>
        /// <returns></returns>
        public string[] GetGeneratedClientFiles(IPageInfo pageInfo, string targetDir, bool isSeperate)
        {
            // Rebuilds the paths GenerateWebResource writes for the page's own files, without
            // touching disk and without copied images or action libraries.
            var generatedFilesList = new List<string>();
            string relatedDir = Path.Combine(pageInfo.Namespace.Replace('.', Path.DirectorySeparatorChar), pageInfo.Name);
            string fullRootPath = Path.Combine(targetDir, relatedDir);
            string file = Path.Combine(fullRootPath, pageInfo.Name + ".aspx");
            // The .aspx is always listed, even for abstract pages that GenerateWebResource gives
            // no markup.
            generatedFilesList.Add(file);

            if (isSeperate)
            {
                file = Path.Combine(fullRootPath, pageInfo.Name + ".jsx");
                generatedFilesList.Add(file);
            }

            file = Path.Combine(fullRootPath, pageInfo.Name + ".js");
            generatedFilesList.Add(file);

            var dirPath = Path.Combine(fullRootPath, "App_LocalResources");
            var dotStr = ".aspx.";
            if (isSeperate)
            {
                dotStr = ".jsx.";
            }
            // Follows the same culture loop as CreateResource, so both lists of resource names
            // stay in the same order.
            foreach (var culture in languageSetting.Select(l => System.Globalization.CultureInfo.GetCultureInfo(l)))
            {
                file = Path.Combine(dirPath, pageInfo.Name + dotStr + culture.Name + PageCodeGenerator.RESX_FILE_EXTENSION);
                generatedFilesList.Add(file);
                if (languageSetting[0] == culture.Name)
                {
                    file = Path.Combine(dirPath, pageInfo.Name + dotStr + "resx");
                    generatedFilesList.Add(file);
                }
            }
            return generatedFilesList.ToArray();
        }
        /// <summary>
        /// 生成ASPX页面
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <returns></returns>
        public string GenerateAspx(IPageInfo pageInfo)
        {
            // The shared helper is reset here as well, so icons from an earlier page do not end up
            // in this page's output.
            pageHelper.ReInitFields();
            VelocityContext context = new VelocityContext();
            context.Put("Page", pageInfo);
            context.Put("PageHelper", this.pageHelper);

            var pageHead = this.pageHelper.BuildHead(pageInfo);
            var result = this.BuildAspx(context, PageCodeGenerator.COMM_VM_PATH + "Page.vm");
            result = result.Replace("%CustomIcons%", GetCssIcon());
            var formatedText = Sgml.FormatHTML.Format(result);
            return formatedText;
        }
        /// <summary>
        /// 生成aspx
        /// </summary>
        /// <param name="context"></param>
        /// <param name="templateName"></param>
        /// <returns></returns>
        private string BuildAspx(VelocityContext context, string templateName)
        {
            // Merges the template into an in-memory buffer rather than a file.
            Template template = this.GetTemplate(templateName);

            StringBuilder buffer = new StringBuilder();
            try
            {
                using (StringWriter sw = new StringWriter(buffer))
                {
                    template.Merge(context, sw);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex) { return "很遗憾，生成代码出错了。Message:" + ex.ToString(); }

            return buffer.ToString();
        }
        /// <summary>
        /// 获取页面元数据相关服务端代码文件的文件名,并传出
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="targetDir"></param>
        /// <returns></returns>
        public string[] GetGeneratedServiceFiles(IPageInfo pageInfo, string targetDir)
        {
            // Returns null rather than an empty array when the page, its name or the target folder
            // is missing.
            if (pageInfo == null || string.IsNullOrWhiteSpace(pageInfo.Name) || string.IsNullOrWhiteSpace(targetDir))
                return null;
            var dir = GetOutputDir(targetDir, "Controllers");
            string fileName = pageInfo.Name + "UIController.cs";

            string file = System.IO.Path.Combine(dir, fileName);
            // These names match the two files GenerateController writes in the same Controllers
            // folder.
            var readOnlyControllerFile = Path.Combine(dir, pageInfo.Name + "UIController.Readonly.cs");
            return new string[] { file, readOnlyControllerFile };
        }
        #endregion
    }
}
