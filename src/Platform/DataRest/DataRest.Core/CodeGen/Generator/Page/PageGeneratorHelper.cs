/*
 * Builds the text fragments that page templates splice into generated ASP.NET pages: page
 * directives, validation-rule tags, property attribute strings, filter-group trees, state items
 * and client-side JavaScript handler stubs. One instance carries state across calls. Every
 * CreateMultiResouce overload draws a number from the shared counter and records one localized
 * entry per configured culture. newList gathers handler stubs, ListIconCls gathers icon files, and
 * CreateRules fills pagesDataItem for the alias lookups its rule builders make. ReInitFields
 * resets the counter, stubs, icons, OldJS and culture lists; CreateJS then merges the fresh stubs
 * with handlers taken from OldJS, and an old handler wins when both name the same function.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using System.Text.RegularExpressions;
using System.Windows.Forms;
using VALRELIO.Runtime.Core;

using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.CodeGen;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.Rules;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Utils;

using NVelocity.App;
using NVelocity.Context;


namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    public class PageGeneratorHelper
    {
        /// <summary>
        /// Eight-space indent put in front of every line of generated JavaScript written by
        /// GetJsContent and CreateFunctionBody.
        /// </summary>
        internal static string SPACE = "        ";
        internal static string NEWLINE = "\r\n";
        /// <summary>
        /// Comment + StartTag and Comment + EndTag form the //[Start] and //[End] markers that
        /// bracket each generated handler, so a later pass can find the handlers in existing
        /// JavaScript.
        /// </summary>
        internal static string Comment = "//";
        internal static string StartTag = "[Start]";
        /// <summary>
        /// Format string for the doc line inside each generated stub; {0} receives the event alias
        /// and name, or a fixed label for renderer functions.
        /// </summary>
        internal static string Summary = "///<summary>{0}</summary>";
        internal static string EndTag = "[End]";

        /// <summary>
        /// Register directive appended after the Page directive so the generated markup can use the
        /// valrelio tag prefix.
        /// </summary>
        private string PageReister = @"
<%@ Register Assembly=""VALRELIO.Runtime.WebControls"" Namespace=""VALRELIO.Runtime.WebControls"" TagPrefix=""valrelio"" %>";
        private string PageDocType = @"
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">

";
        /// <summary>
        /// Data items of the page keyed by data source name; CreateRules fills it, and
        /// GetPropertyAlias reads it, so rule prompts can only be built after CreateRules has
        /// started.
        /// </summary>
        private Dictionary<string, IDataItem> pagesDataItem;
        /// <summary>
        /// Icon file names collected by CreateIcon and PrepCopyIcon, kept without duplicates;
        /// ReInitFields replaces the list.
        /// </summary>
        internal List<string> ListIconCls = new List<string>();

        /// <summary>
        /// 生成Aspx
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static string BuildAspx(IPageInfo page, string sysDir, string userDir, string[] localLanguageSettings)
        {
            // Both the system and the user template folders are registered before Init runs, so
            // the generator sees templates from both locations.
            string path = sysDir + CodeGeneratorFactory.PageVmPath;
            CodeGeneratorFactory.AddVmPath(path);

            path = userDir + CodeGeneratorFactory.PageVmPath;
            CodeGeneratorFactory.AddVmPath(path);
            CodeGeneratorFactory.Init();
            // A fresh generator per call, built from the same directories and language settings,
            // does the actual ASPX generation.
            PageCodeGenerator builder = new PageCodeGenerator(sysDir, userDir, localLanguageSettings);
            return builder.GenerateAspx(page);
        }

        public bool IsSeperate
        {
            get;
            set;
        }

        //页面头部的一些特定输出
        public string BuildHead(IPageInfo page)
        {
            // The directive comes first and the XHTML DOCTYPE follows it, because the DOCTYPE is
            // part of the page body.
            string result = BuildPageHead(page) + PageDocType;
            return result;
        }

        //页面头部的一些特定输出
        public string BuildPageMainHead(IPageInfo page)
        {
            string result = BuildPageHead(page) + PageDocType;
            return result;
        }

        /// <summary>
        /// 返回子片段头
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public string BuildPageSubHead(IPageInfo page)
        {
            // The sub-fragment head differs from the main head only by this ContentType attribute,
            // which marks the output as JavaScript, and by having no DOCTYPE.
            string ContentType = "ContentType=\"text/javascript\"";
            string result = BuildPageHead(page, ContentType);
            return result;
        }

        //页面头部的一些特定输出
        private string BuildPageHead(IPageInfo page, string contentType="")
        {
            // CreateMultiResouce(page, "Alias", "Title") reads the page's Alias property by
            // reflection and stores it under the resource tag Title, so the page title becomes
            // localized through meta:resourcekey. contentType defaults to empty, leaving only
            // extra spaces in the directive.
            string pageHead = "<%@ Page Language=\"C#\" Inherits=\"VALRELIO.Runtime.WebControls.VALRELIOPage\" Culture=\"auto\" " + contentType + " UICulture=\"auto\" " +
                CreateMultiResouce(page, "Alias", "Title") +
                " %>" + PageReister;
            return pageHead;
        }

        //获得继承的页面的命名空间
        public string GetInheritUsing(IPageInfo page)
        {
            // A page with no parent needs no extra using line.
            if (string.IsNullOrEmpty(page.ParentPageName))
            {
                return "";
            }

            // The parent is resolved through the page's engine by name; the generated using points
            // at that parent's Controllers namespace.
            IPageInfo parentPage = page.Engine.TryGetObject<PageInfo>(page.ParentPageName);

            return "using " + parentPage.Namespace + ".Controllers;";
        }

        //获得继承的页面的命名空间
        public string GetInheritUIController(IPageInfo page)
        {
            if (string.IsNullOrEmpty(page.ParentPageName))
            {
                // Pages without a parent derive from the base PageUIController; otherwise the
                // controller is named after the parent page, e.g. parent "OrderList" gives
                // "OrderListUIController".
                return "PageUIController";
            }

            IPageInfo parentPage = page.Engine.TryGetObject<PageInfo>(page.ParentPageName);

            return parentPage.Name + "UIController";
        }

        /// <summary>
        /// 生成继承的页面列表
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public string CreateInheritsItems(IPageInfo page)
        {
            string result = string.Empty;
            // GetParent lists the nearest parent first; the loop runs backwards so the root
            // ancestor is written first. For C inheriting B inheriting A, parents is [B, A] and
            // the output lists A, then B.
            List<string> parents = new List<string>();
            GetParent(parents, page);
            if (parents.Count > 0)
            {
                // With no parents the result stays empty and no Inherits element is written at
                // all.
                result += "<Inherits>\r\n";
                for (int i = parents.Count - 1; i > -1; i--)
                {
                    result += "    <valrelio:Inherit PageFullName=\"" + parents[i] + "\" />\r\n";
                }
                result += "</Inherits>\r\n";
            }
            return result;
        }
      
        //获得所有的父类
        private void GetParent(List<string> parents, IPageInfo page)
        {
            // Recursion stops at the first page whose ParentPageName is null or empty.
            if (!string.IsNullOrEmpty(page.ParentPageName))
            {
                parents.Add(page.ParentPageName);
                IPageInfo parentPage = page.Engine.TryGetObject<PageInfo>(page.ParentPageName);
                GetParent(parents, parentPage);
            }
        }
        //获得所有的数据字典
        public List<string> GetDictionaries(IPageInfo page)
        {
            // Collects the dictionary IDs used by entity-view fields of type DictField and by grid
            // columns of type DataDictColumn. Only direct views of the page are visited, empty IDs
            // are skipped and each ID is kept once, in first-seen order.
            List<string> dictionaries = new List<string>();
            foreach (IBaseView view in page.Views)
            {
                if (view is IEntityViewInfo)
                {
                    foreach (IEntityCategoryInfo category in (view as IEntityViewInfo).Categories)
                    {
                        foreach (FormFieldInfo field in category.Fields)
                        {
                            if (field.Type == ComponentType.DictField)
                            {
                                if (field.Properties.Contains("DictID"))
                                {
                                    string dictId = field.Properties["DictID"].Value.ToString();
                                    if (dictId != string.Empty && !dictionaries.Contains(dictId))
                                        dictionaries.Add(dictId);
                                }
                            }
                        }
                    }
                }
                else if (view is IGridViewInfo)
                {
                    foreach (IGridColumnInfo column in (view as IGridViewInfo).Columns)
                    {
                        if (column.ColumnType == GridColumnType.DataDictColumn
                            && column.Properties.Contains("DictID"))
                        {
                            string dictId = column.Properties["DictID"].Value.ToString();
                            if (dictId != string.Empty && !dictionaries.Contains(dictId))
                                dictionaries.Add(dictId);
                        }
                    }
                }
            }
            return dictionaries;
        }
        //生成其规则
        public string CreateRules(IPageInfo page)
        {
            // Stored on the instance because BuildRulePrompt and
            // BuildPropertyComparisionRulePrompt look up property aliases in it while the tags
            // below are built.
            pagesDataItem = DataItemHelper.GetPageDataItems(page);
            StringBuilder rules = new StringBuilder();

            #region 界面规则
            // Each rule becomes one self-closing server control tag, concatenated without
            // separators. The first matching branch wins, so a rule object that satisfies several
            // of these interfaces produces only one tag; rules matching none produce nothing.
            foreach (IDataRuleInfo rule in page.Rules)
            {
                if (rule is INotNullRuleInfo)
                {
                    INotNullRuleInfo r = rule as INotNullRuleInfo;
                    rules.Append(@"<valrelio:NotNullRule " + this.BuildRuleID(r) + this.BuildRulePrompt(r) + @" />");
                }
                else if (rule is INumberRuleInfo)
                {
                    INumberRuleInfo r = rule as INumberRuleInfo;
                    // Bounds are written with their default ToString and IsNegated is lowercased,
                    // so a negated rule renders IsNegated="true".
                    rules.Append(@"<valrelio:NumberRangeRule " + this.BuildRuleID(r) + " Lower=\"" + r.Lower + "\" " +
                                 "LowerBound=\"" + r.LowerBound + "\" " +
                                 "Upper=\"" + r.Upper + "\" " +
                                 "UpperBound=\"" + r.UpperBound + "\" " +
                                 "IsNegated=\"" + r.IsNegated.ToString().ToLower() + "\" " +
                                 this.BuildRulePrompt(r) + @" />");
                }
                else if (rule is IDateTimeRangeRuleInfo)
                {
                    IDateTimeRangeRuleInfo r = rule as IDateTimeRangeRuleInfo;
                    // Dates are written with ToShortDateString, so their text follows the culture
                    // current at generation time.
                    rules.Append(@"<valrelio:DateRangeRule " + this.BuildRuleID(r) + " Lower=\"" + r.Lower.ToShortDateString() + "\" " +
                                 "LowerBound=\"" + r.LowerBound + "\" " +
                                 "Upper=\"" + r.Upper.ToShortDateString() + "\" " +
                                 "UpperBound=\"" + r.UpperBound + "\" " +
                                 "IsNegated=\"" + r.IsNegated.ToString().ToLower() + "\" " +
                                this.BuildRulePrompt(r) + @" />");
                }
                else if (rule is IPropertyComparisionRuleInfo)
                {
                    IPropertyComparisionRuleInfo r = rule as IPropertyComparisionRuleInfo;
                    // The comparison rule needs aliases for both properties, hence its own prompt
                    // builder that also fills TargetPropertyAlias.
                    rules.Append(@"<valrelio:PropertyComparisonRule " + this.BuildRuleID(r) + " PropertyToCompare=\"" + r.PropertyToCompare + "\" " +
                                 "ComparisonOperator=\"" + r.ComparisonOperator + "\" " +
                                 this.BuildPropertyComparisionRulePrompt(r) + @" />");
                }
                else if (rule is IStringRuleInfo)
                {
                    IStringRuleInfo r = rule as IStringRuleInfo;
                    // The compared value is HTML-encoded so quotes in it cannot end the attribute
                    // early.
                    rules.Append(@"<valrelio:StringRule " + this.BuildRuleID(r) + " Operator=\"" + r.Operator + "\" " +
                                 "Value=\"" + BuildEncodeString(r.Value) + "\" " +
                                 this.BuildRulePrompt(r) + @" />");
                }
                else if (rule is IStringLengthRuleInfo)
                {
                    IStringLengthRuleInfo r = rule as IStringLengthRuleInfo;
                    rules.Append(@"<valrelio:StringLengthRangeRule " + this.BuildRuleID(r) + " Lower=\"" + r.Lower + "\" " +
                                 "LowerBound=\"" + r.LowerBound + "\" " +
                                 "Upper=\"" + r.Upper + "\" " +
                                 "UpperBound=\"" + r.UpperBound + "\" " +
                                 "IsNegated=\"" + r.IsNegated.ToString().ToLower() + "\" " +
                                this.BuildRulePrompt(r) + @"  />");
                }
                else if (rule is IRegexRuleInfo)
                {
                    IRegexRuleInfo r = rule as IRegexRuleInfo;
                    // The pattern is HTML-encoded for the same reason; the Options value is fixed
                    // to gi for every regex rule.
                    rules.Append(@"<valrelio:RegexRule " + this.BuildRuleID(r) + " " +
                                 "Pattern=\"" + BuildEncodeString(r.Pattern) + "\" " +
                                 "Options=\"gi\" " + this.BuildRulePrompt(r) + "/>");
                }
                else if (rule is IExpressionConstraintRuleInfo)
                {
                    IExpressionConstraintRuleInfo r = rule as IExpressionConstraintRuleInfo;
                    // The two-argument BuildEncodeString returns the whole Expression="..."
                    // attribute, or nothing when the expression is null or empty.
                    rules.Append(@"<valrelio:ExpressionConstraintRule " + this.BuildRuleID(r) + " " +
                                 BuildEncodeString(r.Expression, "Expression") + " " +
                                 this.BuildRulePrompt(r) + "/>");
                }
                else if (rule is ICustomRuleInfo)
                {
                    ICustomRuleInfo r = rule as ICustomRuleInfo;
                    // Arguments are rendered as 'key':'value' pairs by BuildRuleCustomArgs, and
                    // BuildRuleCustomFn also queues a JavaScript stub named after the handler
                    // type.
                    rules.Append(@"<valrelio:CustomRule " + this.BuildRuleID(r) + " Handler=\"" + r.TypeName + "\" Arguments=\"" + this.BuildRuleCustomArgs(r) + "\" " +
                                 this.BuildRulePrompt(r) + @"/>");
                    this.BuildRuleCustomFn(r);
                }
            }
            #endregion

            return rules.ToString();
        }

        #region Rules生成

        private string BuildRuleID(IDataRuleInfo _rule)
        {
            // Common attributes of every rule tag. Enabled is inverted into Disabled, so an
            // enabled rule renders Disabled="false".
            return "ID=\"" + _rule.Name + "\" runat=\"server\" " +
                   "Disabled=\"" + (!_rule.Enabled).ToString().ToLower() + "\" " +
                   "DataSource=\"" + _rule.DataSource + "\"    PropertyName=\"" + _rule.PropertyName + "\"";
        }

        private string BuildRulePrompt(IConstraintRuleInfo _rule)
        {
            // The alias is written back onto the rule before CreateMultiResouce runs, because that
            // call reads Prompt and PropertyAlias from the rule by reflection; without this step
            // the resource entries would hold the old alias.
            _rule.PropertyAlias = GetPropertyAlias(_rule.DataSource, _rule.PropertyName);

            // Prompt is HTML-encoded while the alias is written as is; the trailing resource key
            // lets both values be localized per culture.
            return "Prompt=\"" + BuildEncodeString(_rule.Prompt.ToString()) + "\" PropertyAlias=\"" + _rule.PropertyAlias.ToString() + "\" "
                + this.CreateMultiResouce(_rule, "Prompt,PropertyAlias");
        }

        private string BuildPropertyComparisionRulePrompt(IPropertyComparisionRuleInfo _rule)
        {
            _rule.PropertyAlias = GetPropertyAlias(_rule.DataSource, _rule.PropertyName);

            // The target alias is looked up in the same data source as the rule's own property.
            _rule.TargetPropertyAlias = GetPropertyAlias(_rule.DataSource, _rule.PropertyToCompare);

            return "Prompt=\"" + BuildEncodeString(_rule.Prompt.ToString()) + "\" PropertyAlias=\"" + _rule.PropertyAlias.ToString() + "\" TargetPropertyAlias=\"" +
                _rule.TargetPropertyAlias.ToString() + "\" " + this.CreateMultiResouce(_rule, "Prompt,PropertyAlias,TargetPropertyAlias");
        }

        /// <summary>
        /// Returns an empty multilingual field, never null, when the data source is not among the
        /// page's data items or the property is not found in it; otherwise the field carries a copy
        /// of the data field's Alias made by Assign.
        /// </summary>
        private MultilingualField GetPropertyAlias(string dataSource, string propertyName)
        {
            MultilingualField field = new MultilingualField();
            if (!pagesDataItem.ContainsKey(dataSource))
                return field;
            IDataFieldInfo fieldInfo = DataItemHelper.GetFieldByName(pagesDataItem[dataSource], propertyName);
            if (fieldInfo == null)
                return field;
            field.Assign(fieldInfo.Alias);
            return field;
        }

        /// <summary>
        /// Builds the custom rule argument list. For arguments (min, 1) and (max, 9) the result is
        /// 'min':'1','max':'9'; with no arguments it is an empty string.
        /// </summary>
        private string BuildRuleCustomArgs(ICustomRuleInfo rule)
        {
            string result = "";
            foreach (ExtendDataItem item in rule.Arguments)
            {
                string itemVal = "'" + item.Key + "':'" + item.Value + "'";
                if (result == "")
                {
                    result = itemVal;
                }
                else
                {
                    result += "," + itemVal;
                }
            }
            return result;
        }

        private void BuildRuleCustomFn(ICustomRuleInfo rule)
        {
            // The stub differs from CreateFunctionBody's: it takes (content, args), has no summary
            // line, and is queued even for inherited pages.
            JSContent item = new JSContent();
            item.Start = Comment + StartTag;
            item.FunName = rule.TypeName;
            item.Body = @": function (content, args) {" + NEWLINE + NEWLINE + NEWLINE + SPACE + "}";
            item.End = Comment + EndTag;
            newList.Add(item);
        }

        #endregion

        /// <summary>
        /// 给Css文件名加srouce资源机会
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string ReplaceResPrefix(string source)
        {
            // Delegates to PageUtils; CreateIcon calls it after building a class name from an icon
            // path.
            return PageUtils.ReplaceResPrefix(source);
        }

        /// <summary>
        /// 生成图标
        /// </summary>
        /// <param name="icon"></param>
        public string CreateIcon(string icon,string tagPrev)
        {
            // Null or empty icons produce no attribute.
            if (string.IsNullOrEmpty(icon))
            {
                return "";
            }

            // A dot after the first character marks the value as a file; it is queued for copying
            // and turned into a CSS class. For icon "img\add.png" the class is "ci-img-add-png"
            // before ReplaceResPrefix. A value without such a dot is written straight into
            // tagPrev="...".
            if (icon.LastIndexOf('.') > 0)
            {
                this.AddCopyIcon(icon);
                string iconCls = "ci-" + icon.Replace(@"\", "-").Replace('.', '-');
                iconCls = this.ReplaceResPrefix(iconCls);
                return tagPrev + "Cls=\"" + iconCls + "\"";
            }
            else
            {
                return tagPrev + "=\"" + icon + "\"";
            }
        }

        private void AddCopyIcon(string icon)
        {
            if (!this.ListIconCls.Contains(icon))
            {
                this.ListIconCls.Add(icon);
            }
        }

        /// <summary>
        /// 获得母版上对应分区的属性
        /// </summary>
        /// <param name="page"></param>
        /// <param name="partName"></param>
        /// <returns></returns>
        public string GetPartProperties(PageInfo page, string partName)
        {
            // Single throws unless exactly one part carries the name, so this method expects the
            // layout to define the part.
            PartInfo part = page.Layout.Parts.Where(p => p.Name == partName).Single();
            string result = CreateProperty(part.Properties);
            // The plain attributes come first, followed by a resource key when the part has
            // multilingual properties.
            result += " " + this.CreateMultiResouce(part.Properties);
            return result;
        }

        public string GetLayoutPartProperties(LayoutInfo layout, string partName)
        {
            // Same as GetPartProperties but for a given layout instead of a page's layout.
            PartInfo part = layout.Parts.Where(p => p.Name == partName).Single();
             string result = CreateProperty(part.Properties);
            result += " " + this.CreateMultiResouce(part.Properties);
            return result;
        }
        /// <summary>
        /// 获得母版上对应分区的关联的视图
        /// </summary>
        /// <param name="page"></param>
        /// <param name="partName"></param>
        /// <returns></returns>
        public List<BaseView> GetViewsByPartName(PageInfo page, string partName)
        {
            List<BaseView> views = new List<BaseView>();

            // Counting first means a missing or duplicated part name gives an empty list instead
            // of the exception Single would throw.
            if (page.Layout.Parts.Count(p => p.Name == partName) != 1)
            {
                return views;
            }
            var part = page.Layout.Parts.Where(p => p.Name == partName).Single();
            // Views are returned in the order the part lists their names; a name matching no view
            // adds nothing.
            foreach (string viewName in part.ViewNames)
            {
                views.AddRange(page.Views.Where(v => v.Name == viewName).Cast<BaseView>().ToList());
            }

            return views;
        }
        /// <summary>
        /// 获得母版上对应分区的关联的视图
        /// </summary>
        /// <param name="page"></param>
        /// <param name="partName"></param>
        /// <returns></returns>
        public List<BaseView> GetWindowViewLayoutsViews(IContainerViewInfo windowView, string partName)
        {
            LayoutInfo  layout = windowView.Layout;

            List<BaseView> views = new List<BaseView>();

            // Same lookup as GetViewsByPartName, but against the container view's own layout and
            // child views.
            if (layout.Parts.Count(p => p.Name == partName) != 1)
            {
                return views;
            }
            var part = layout.Parts.Where(p => p.Name == partName).Single();
            foreach (string viewName in part.ViewNames)
            {
                views.AddRange(windowView.Views.Where(v => v.Name == viewName).Cast<BaseView>().ToList());
            }

            return views;
        }
        /// <summary>
        /// 获得视图
        /// </summary>
        /// <param name="page"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public IBaseView GetViewByViewName(PageInfo page, string viewName)
        {
            // Returns null when no view has the name; if several share it, the first one is
            // returned.
            if (!page.Views.Any(v => v.Name == viewName))
            {
                return null;
            }
            IBaseView view = page.Views.First(v => v.Name == viewName);
            return view;
        }
        /// <summary>
        /// 返回所有的主窗口视图
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public List<IWindowViewInfo> GetWindowView(PageInfo page)
        {
            return this.GetViewsByType<IWindowViewInfo>(page);
        }

        /// <summary>
        /// 获得指定类型名称的所有视图
        /// </summary>
        /// <param name="page"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public List<IBaseView> GetViewByTypeName(PageInfo page, string typeName)
        {
            // Collects views whose Type, as text, equals typeName. Direct views of the page come
            // first, then matches from the children of each container view; views nested deeper
            // than one container level are not searched.
            List<IBaseView> containers = new List<IBaseView>();
            //先返回直接属于page的容器
            containers.AddRange(page.Views.Where(v => v.Type.ToString() == typeName).ToList());
            //获得Page上的容器
            foreach (var item in page.Views.Where(v => v is IContainerViewInfo))
            {
                IContainerViewInfo con = item as IContainerViewInfo;
                containers.AddRange(con.Views.Where(v => v.Type.ToString() == typeName).ToList());
            }

            return containers;
        }

        private List<T> GetViewsByType<T>(PageInfo page) where T : IBaseView
        {
            List<T> views = new List<T>();

            // Yields an empty list when no view matches, and otherwise the matching views in page
            // order.
            if (!page.Views.Any(v => v is T))
            {
                return views;
            }
            return page.Views.Where(v => v is T).Cast<T>().ToList();

        }
        /// <summary>
        /// 获得 TAB引用的视图
        /// </summary>
        /// <param name="page"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        public BaseView GetViewFromTabView(PageInfo page, ITabInfo tab)
        {
            // Returns null when the tab points at no view; Single still throws if two views share
            // the referenced name.
            if (!page.Views.Any(v => v.Name == tab.ViewRef))
            {
                return null;
            }
            BaseView view = page.Views.Where(v => v.Name == tab.ViewRef).Single() as BaseView;
            return view;
        }

        /// <summary>
        /// 获得一个指定的视图对象的工具栏中指定位置的工具栏按钮
        /// </summary>
        /// <param name="page"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public List<IToolbarCategoryInfo> GetToolbarsByPosition(BaseView view, string position)
        {
            // Position is compared as text, so position must match the enum member name exactly,
            // including case.
            return view.Toolbar.Where(x => x.Position.ToString() == position).ToList();
        }
      
        /// <summary>
        /// 是否存在锁定列
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public bool ExistsLockedCol(GridViewInfo grid)
        {
            // True when at least one grid column is locked.
            bool result = grid.Columns.Any(c => c.Locked);
            return result;
        }

        /// <summary>
        /// 构建exp=""
        /// </summary>
        /// <param name="sourceExp"></param>
        /// <returns></returns>
        public string BuildEncodeString(object sourceExp, string tagName)
        {
            // Null values and values whose text is empty both give an empty string, so no empty
            // attribute is written.
            if (sourceExp == null)
            {
                return "";
            }
            if (string.IsNullOrEmpty(sourceExp.ToString()))
            {
                return "";
            }
            return tagName + "=\"" + PageModelUtils.HtmlEncode(sourceExp.ToString()) + "\"";
        }

        /// <summary>
        /// 构建exp=""
        /// </summary>
        /// <param name="sourceExp"></param>
        /// <returns></returns>
        public string BuildEncodeString(object sourceExp)
        {
            // Same checks as the overload above, but returns only the encoded text without an
            // attribute name.
            if (sourceExp == null)
            {
                return "";
            }
            if (string.IsNullOrEmpty(sourceExp.ToString()))
            {
                return "";
            }
            return PageModelUtils.HtmlEncode(sourceExp.ToString());
        }

        /// <summary>
        /// 获取gird高度信息
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public string GetGridHeight(GridViewInfo grid)
        {
            string height = string.Empty;

            // The page that owns the grid is needed to check whether any tab view hosts it.
            PageInfo page = MetadataUtils.GetParent<PageInfo>(grid);

            if (page.Views.Any(v => v is TabViewInfo))
            {
                IEnumerable<TabViewInfo> extTabViews = page.Views.Where(v => v is TabViewInfo).Cast<TabViewInfo>();
                foreach (TabViewInfo tabView in extTabViews)
                {
                    // A grid referenced by any tab gets no height attribute at all.
                    if (tabView.Tabs.Any(
                        tab => tab.ViewRef == grid.Name))
                    {
                        //父容器是布局，它会处理布局问题，这里就什么都不需要输出
                        return height;
                    }
                }
            }

            // The cast expects the AutoHeight property to hold a bool. When it is false, the
            // Height property value is written, e.g. Height="300".
            if ((bool)this.GetPropertyValue(grid.Properties, "AutoHeight"))
            {
                height = "AutoHeight=\"true\"";
            }
            else
            {
                height = "Height=\"" + this.GetPropertyValue(grid.Properties, "Height").ToString() + "\"";
            }

            return height;
        }

        /// <summary>
        /// 生成Column资源
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public string CreateColumnMultiResouce(GridColumnInfo column)
        {
            // The column header is always localized; boolean columns add their three state texts,
            // so one resource key covers all four values.
            Dictionary<string, MultilingualField> multTag = new Dictionary<string, MultilingualField>();
            multTag.Add("Header", column.Alias);
            if (column.ColumnType == GridColumnType.BooleanColumn)
            {
                multTag.Add("TrueText", (MultilingualField)column.Properties["TrueText"].Value);
                multTag.Add("FalseText", (MultilingualField)column.Properties["FalseText"].Value);
                multTag.Add("UndefinedText", (MultilingualField)column.Properties["UndefinedText"].Value);
            }
            string result = CreateMultiResouce(column.Name, multTag);
            return result;
        }

        /// <summary>
        /// 记录复制icon代码
        /// </summary>
        /// <param name="icon"></param>
        public void PrepCopyIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return;
            }
            // Icons whose text contains http in any case are left out, since there is no local
            // file to copy.
            if (icon.ToLower().IndexOf("http") > -1)
            {
                return;
            }
            AddCopyIcon(icon);
        }
        /// <summary>
        /// 讲命令工具栏中的图标设计器访问路径转为运行时页面URL
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public string DesignerIconToRuntimeURL(string icon)
        {
            // Strips the USER: and SYS: designer prefixes and turns backslashes into slashes.
            // "USER:icons\save.png" becomes "/Common/Images/icons/save.png".
            string result = "/Common/Images/" + icon.Replace("USER:", "").Replace("SYS:", "").Replace(@"\", "/");
            return result;
        }

        /// <summary>
        /// 生成VM页面格式化方法代码
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public string BuidDisplayFieldRenderer(FunctionInfo fn, bool isInherited, string paraPrefix)
        {
            if (fn == null)
            {
                return "";
            }

            string argValues = "";
            // Builds the ArgValues list from each parameter's value: an empty value becomes null,
            // and String or Date values are wrapped in single quotes. Parameters ("yyyy" as
            // String, "" as number) give 'yyyy',null.
            foreach (ParameterInfo param in fn.Params)
            {
                string arg = param.Value;
                if (arg == "")
                {
                    arg = "null";
                }
                else if (param.Type == ParameterType.String || param.Type == ParameterType.Date)
                {
                    arg = "'" + arg + "'";
                }
                if (argValues == "")
                {
                    argValues = arg;
                }
                else
                {
                    argValues = argValues + "," + arg;
                }
            }
            string fnName = "";
            // Names registered as system functions resolve to Ext.util.Format; any other name
            // resolves to the page's global namespace, where BuidRendererFnBody has produced a
            // stub for it.
            if (!FunctionInfoRegistry.RegistFnName.SysFunNames.Contains(fn.Name))
            {
                fnName = "Valrelio.net.Global.Page." + fn.Name;
            }
            else
            {
                fnName = "Ext.util.Format." + fn.Name;
            }

            // With no parameters the ArgValues attribute is omitted altogether.
            if (!string.IsNullOrEmpty(argValues))
            {
                argValues = "ArgValues=\"" + argValues + "\"";
            }
            return "<Renderer Fn=\"" + fnName + "\" " + argValues + "  />";
        }

        /// <summary>
        ///处理字体的CSS输出
        /// </summary>
        /// <param name="fontInfo"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public string BuildStyle(FontInfo fontInfo, string tag)
        {
            // An unset or missing font produces no style attribute.
            if (fontInfo == null || fontInfo.IsNoSetting)
            {
                return "";
            }

            string result = "";

            // Only values that differ from the defaults checked here (12px, no color, normal
            // weight, no decoration) are emitted. Size 14 with color #f00 gives
            // style="font-size:14px;color:#f00;" when tag is style.
            if (fontInfo.Size != 12)
            {
                result += "font-size:" + fontInfo.Size + "px;";
            }
            if (!string.IsNullOrEmpty(fontInfo.Color))
            {
                result += "color:" + fontInfo.Color + ";";
            }
            if (fontInfo.Weight != FontWeight.normal)
            {
                result += "font-weight: " + fontInfo.Weight + ";";
            }
            if (fontInfo.Decoration != FontDecoration.none)
            {
                // An underscore in the decoration's enum name becomes a hyphen to form the CSS
                // keyword.
                result += "text-decoration: " + fontInfo.Decoration.ToString().Replace("_", "-") + ";";
            }

            return tag + "=\"" + result + "\"";
        }

        /// <summary>
        /// 按Order排序
        /// </summary>
        /// <param name="compList"></param>
        /// <returns></returns>
        public System.Collections.IList OrderItems(System.Collections.IList compList)
        {
            List<IMetadataObject> newList = new List<IMetadataObject>();

            for (int i = 0; i < compList.Count; i++)
            {
                // Every element must be an IMetadataObject and also an IOrderComponent. Each one
                // is deep-cloned, so the caller's list and objects stay untouched.
                IMetadataObject meta = compList[i] as IMetadataObject;
                newList.Add(meta.DeepClone<IMetadataObject>());
            }
            // OrderBy is a stable sort, so items with equal Order keep their original relative
            // order.
            List<IOrderComponent> sortedComponents = newList.Cast<IOrderComponent>().OrderBy(o => o.Order).ToList();


            return sortedComponents;
        }

        public List<IDataFieldInfo> GetDataItemAllSubFields(IDataItem dataItem)
        {
            return DataItemHelper.GetDataItemAllSubFields(dataItem);
        }

        public DataFieldType GetDataTypeToFieldType(BasicDataType dataType)
        {
            DataFieldType fieldType = DataFieldType.String;//默认值

            // Maps a basic data type through DataItemHelper's lookup table.
            DataItemHelper.DataTypeToFieldType.TryGetValue(dataType, out fieldType);
            return fieldType;
        }

        public void Debug(object o)
        {
        }

        /// <summary>
        /// 测试某个对象实例是否为空
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool IsNotEmpty(object obj)
        {
            // Treats null and anything whose ToString is empty as empty.
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                return false;
            }
            return true;
        }

        public bool IsFalse(MetadataList<IComponentPropertyInfo> properties, string key)
        {
            bool result = false;
            // Returns false when the property value is null. Otherwise the value's text is parsed
            // as a bool and inverted, so text that is not a bool, such as the empty string
            // GetPropertyValue returns for a missing key, makes this return true.
            object value = this.GetPropertyValue(properties, key);
            if (value == null)
            {
                return result;
            }
            bool.TryParse(value.ToString(), out result);
            return !result;
        }

        public bool IsFalse(bool b)
        {
            return !b;
        }

        public string ReverseBool(bool b)
        {
            // Returns the inverted value as lowercase JavaScript text, e.g. true gives "false".
            return (!b).ToString().ToLower();
        }

        /// <summary>
        /// 获得地址
        /// 例如：Sys.Graph.UIModels.Pages.VALRELIO_Framework_ResourceManage获得:
        /// /Sys/Graph/UIModels/Pages/VALRELIO_Framework_ResourceManage/VALRELIO_Framework_ResourceManage.aspx
        /// </summary>
        /// <returns></returns>
        public string GetUrl(string refPageNamespace)
        {
            if (string.IsNullOrEmpty(refPageNamespace))
            {
                return string.Empty;
            }
            // Dots become path separators and the last segment names the page file; input without
            // dots, such as "Home", gives "/Home/Home.aspx".
            refPageNamespace = refPageNamespace.Replace('.', '/');
            string[] splits = refPageNamespace.Split('/');
            string filePath = splits[splits.Length - 1];
            string url = "/" + refPageNamespace + "/" + filePath + ".aspx";
            return url;
        }

        public string BuildStateReadOnly(PageInfo pageInfo, IStateInfo state)
        {
            #region 这里处理未定义时，就全局只读

            // Emits a read-only StateItem for every entity field and grid column that the state
            // does not mention, and a Disabled one for every such toolbar item. Grid columns are
            // referenced as View.Column, e.g. "OrderGrid.Amount".
            StringBuilder sBuilder = new StringBuilder();
            foreach (IBaseView view in pageInfo.Views)
            {
                if (view is IEntityViewInfo)
                {
                    foreach (IEntityCategoryInfo category in (view as IEntityViewInfo).Categories)
                    {
                        foreach (FormFieldInfo field in category.Fields)
                        {
                            sBuilder.Append(this.BuildStateItemReadOnly(field.Name, state));
                        }
                    }
                }
                else if (view is IGridViewInfo)
                {
                    foreach (IGridColumnInfo column in (view as IGridViewInfo).Columns)
                    {
                        sBuilder.Append(this.BuildStateItemReadOnly(view.Name + "." + column.Name, state));
                    }
                }

                // Toolbar items of every view, entity, grid or other, are covered as well.
                this.BuildStateToolbarItem(view.Toolbar, sBuilder, state);
            }

            return sBuilder.ToString();

            #endregion
        }

        /// <summary>
        /// 拼装工具栏按钮两态
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="sBuilder"></param>
        /// <param name="state"></param>
        private void BuildStateToolbarItem(MetadataList<IToolbarCategoryInfo> toolbar, StringBuilder sBuilder, IStateInfo state)
        {
            // Each toolbar item is referenced by its own name and disabled rather than made
            // read-only.
            foreach (IToolbarCategoryInfo category in toolbar)
            {
                foreach (IToolbarItemInfo item in category.Items)
                {
                    //工具栏引用
                    sBuilder.Append(this.BuildStateItemReadOnly(item.Name, state, "Disabled"));
                }
            }
        }

        /// <summary>
        /// 拼装控件只读和不可用
        /// </summary>
        /// <param name="referenceName"></param>
        /// <param name="sBuilder"></param>
        /// <param name="state"></param>
        private string BuildStateItemReadOnly(string referenceName, IStateInfo state, string propName = "ReadOnly")
        {
            //工具栏引用
            if (state.Items.Any(x => x.ReferenceName == referenceName))
            {
                // An item already listed in the state keeps its own definition, so no default is
                // written for it.
                return string.Empty;
            }

            return @"<valrelio:StateItem ReferenceName=""" + referenceName + @""" " + propName + @"=""true""/>" + "\r\n";
        }

        #region 方法

        #region 生成属性
        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public string BuildBool(bool value, string tagName, bool defaultVal)
        {
            // The attribute is left out when the value equals the default; otherwise it is written
            // lowercased, e.g. Visible="false".
            if (value == defaultVal)
            {
                return "";
            }
            return tagName + "=\"" + value.ToString().ToLower() + "\"";
        }

        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public string BuildString(string value, string tagName)
        {
            return BuildString(value, tagName, false);
        }

        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public string BuildString(string value, string tagName, bool alwaysTag)
        {
            // Unless alwaysTag is set, null or empty values produce nothing; with alwaysTag an
            // empty value still renders tagName="".
            if (!alwaysTag)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return "";
                }
            }
            return tagName + "=\"" + value + "\"";
        }

        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public string BuildNumeric(object numericValue, string tagName, string defaultVal)
        {
            // The comparison is on text, so 0 against a default of "0" is left out while 0.0
            // against "0" is written.
            if (numericValue.ToString() == defaultVal)
            {
                return "";
            }
            return tagName + "=\"" + numericValue.ToString() + "\"";
        }

        /// <summary>
        /// 取属性值
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public Object GetPropertyValue(MetadataList<IComponentPropertyInfo> properties, string key)
        {
            // A missing list or key gives an empty string, not null. Strings and multilingual
            // fields come back as their text; other values come back unchanged, e.g. a boxed bool.
            if (properties == null)
            {
                return "";
            }
            if (properties.Contains(key))
            {
                var value = properties[key].Value;
                if (value is string || value is MultilingualField)
                {
                    return value.ToString();
                }
                else
                {
                    return value;
                }
            }
            return "";
        }

        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public string CreateProperty(MetadataList<IComponentPropertyInfo> properties)
        {
            // An empty key string in exclude mode excludes nothing, so every property is
            // considered.
            return this.CreatePropertyExcluded(properties, string.Empty);
        }
        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="keys">要包含的元素或者排除的元素，为空则表示全部包含或者包含</param>
        /// <returns></returns>
        public string CreateProperty(MetadataList<IComponentPropertyInfo> properties, string keys)
        {
            return this.CreateProperty(properties, keys, true);
        }
        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="keys">排除的属性的元素集合，为空则表示全部包含</param>
        /// <returns></returns>
        public string CreatePropertyExcluded(MetadataList<IComponentPropertyInfo> properties, string keys)
        {
            return this.CreateProperty(properties, keys, false);
        }
        /// <summary>
        /// 生成属性
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="keys">要排除或者包含的属性的元素集合，为空则表示全部包含或者包含</param>
        /// <returns></returns>
        private string CreateProperty(MetadataList<IComponentPropertyInfo> properties,string keys, bool isIncludeKeys)
        {
            StringBuilder propStr = new StringBuilder();

            if (properties == null)
            {
                return propStr.ToString();
            }
            // Splitting the empty string yields one empty entry. In exclude mode every named
            // property passes; in include mode only properties literally named in keys pass, so an
            // empty keys string there emits nothing. Keys are matched exactly, including spaces
            // after commas.
            string[] filterKeys = keys.Split(new char[]{','});
            foreach (IComponentPropertyInfo item in properties)
            {
                if (filterKeys.Contains(item.Name) == isIncludeKeys)
                {
                    this.CreateItem(item, propStr);
                }
            }
            return propStr.ToString();
        }

        private void CreateItem(IComponentPropertyInfo item, StringBuilder propStr, bool outputDefaultValue=false)
        {
            // Null or empty values are never written, even when outputDefaultValue is true.
            object value = item.Value;
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return;
            }


            // Only value types, strings and multilingual fields become attributes; other objects,
            // such as nested metadata, are skipped.
            if (!(value is System.ValueType
                || value is string
                || value is MultilingualField))
            {
                return;
            }

            if (outputDefaultValue)
            {
                this.OutputPropValue(item, propStr);
            }
            else
            {
                // A value equal to its default is left out of the markup.
                if (value == item.DefaultValue || value.Equals(item.DefaultValue))
                {
                    return;
                }
               
                // The text comparison also drops values that only differ in type from the default,
                // e.g. an int 100 against a default of "100".
                if (item.Value != null && item.DefaultValue != null)
                {
                    if (item.Value.ToString() == item.DefaultValue.ToString())
                    {
                        //没有改变
                        return;
                    }
                }
                OutputPropValue(item, propStr);
            } 
        }

        private void OutputPropValue(IComponentPropertyInfo item, StringBuilder propStr)
        {
            // Non-boolean values are HTML-encoded; booleans are lowercased for the client. Each
            // attribute ends with a space, so consecutive items stay separated.
            string val =  BuildEncodeString(item.Value.ToString());
            if (item.Value is System.Boolean)
            {
                val = item.Value.ToString().ToLower();
            }
            propStr.Append(item.Name + "=\"" + val + "\" ");
        }

        #endregion

        #region Javascript处理

        internal string OldJS
        {
            get;
            set;
        }

        #region 将原有的事件处理函数取出来，加入到新生成的JS中

        private List<JSContent> GetOldJsList(string oldJs)
        {
            List<JSContent> list = new List<JSContent>();
            if (string.IsNullOrEmpty(oldJs))
            {
                return list;
            }
            string format = @"{0}\{1}\s*.*?\b(?<FunName>[\w]+)\b(?<Content>\s*:\s*\bfunction\b.*?){2}\{3}";
            format = String.Format(format, Comment, StartTag, Comment, EndTag);

            Regex reg = new Regex(format, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.ExplicitCapture | System.Text.RegularExpressions.RegexOptions.Singleline);
            MatchCollection matchs = reg.Matches(oldJs);

            for (int i = 0; i < matchs.Count; i++)
            {
                Match m = matchs[i];
                JSContent item = new JSContent();
                item.Start = Comment + StartTag;
                item.FunName = m.Groups["FunName"].Value;
                item.Body = m.Groups["Content"].Value.TrimEnd(new char[0]).TrimEnd(new char[] { ',' });
                item.End = Comment + EndTag;
                list.Add(item);
            }
            return list;
        }

        #endregion

        /// <summary>
        /// 构建前台JS部分
        /// </summary>
        /// <returns></returns>
        public string CreateJS(PageInfo pageinfo)
        {
            // Actions without a handler or marked as imported get no stub. The stub's doc line
            // reads Alias:Name, or just the name when the alias is empty.
            foreach (IActionInfo action in pageinfo.Actions)
            {
                if (string.IsNullOrEmpty(action.Handler))
                {
                    continue;
                }

                if (action.IsImported)
                {
                    continue;
                }

                string comment = action.Name;
                if (!string.IsNullOrEmpty(action.Alias.ToString()))
                {
                    comment = action.Alias.ToString() + ":" + comment;
                }
                this.CreateFunctionBody(action.IsInherited, comment, action.Handler, "sender");
            }

            // Event stubs are queued after the action stubs, so actions come first in the new
            // list.
            this.CreateEvents(pageinfo);

            List<JSContent> allList = new List<JSContent>();

            //最新的代码中取出Start和End都标记的，加入到新生成的JS中
            allList.AddRange(PageGeneratorUtil.GetJsList(OldJS));

            foreach (JSContent item in newList)
            {
                // A new stub is added only when no existing handler has the same function name, so
                // regenerating never overwrites code already written in a handler.
                if (!allList.Any(x => x.FunName == item.FunName))
                {
                    allList.Add(item);
                }
            }

            return GetJsContent(allList);


        }

        internal static string GetJsContent(List<JSContent> allList)
        {
            StringBuilder sbBuilder = new StringBuilder();
            // Every entry is written as its start marker, the function name, the body, and the end
            // marker, followed by a blank line. All bodies except the last get a trailing comma,
            // so the entries form valid members of a JavaScript object literal; note that the
            // comma is appended to the JSContent object itself.
            for (int count=allList.Count, i = 0; i < count; i++)
            {
                JSContent in1 = allList[i];
                sbBuilder.Append(PageGeneratorHelper.SPACE + in1.Start);
                sbBuilder.Append(PageGeneratorHelper.NEWLINE + PageGeneratorHelper.SPACE + in1.FunName);
                if (i < count - 1)
                {
                    in1.Body = in1.Body + ',';
                }
                sbBuilder.Append(in1.Body);
                sbBuilder.Append(PageGeneratorHelper.NEWLINE + PageGeneratorHelper.SPACE + in1.End);
                sbBuilder.Append(PageGeneratorHelper.NEWLINE + PageGeneratorHelper.NEWLINE);
            }
            return sbBuilder.ToString();
        }

        private void CreateEvents(IPageInfo pageinfo)
        {
            // Page-level events come first, each using the parameter list defined on the event.
            foreach (IComponentEventInfo evt in ((IBaseComponent)pageinfo).Events)
            {
                this.CreateFunctionBody(evt.IsInherited, evt.Name, evt.Handler, evt.Param);
            }

            foreach (IBaseView view in pageinfo.Views)
            {
                this.CreateComponentEvents(view);
                this.CreateToolbarEvents(view.Toolbar);
                if (view is IGridViewInfo)
                {
                    foreach (IGridColumnInfo column in (view as IGridViewInfo).Columns)
                    {
                        // Grid columns yield a renderer stub with the standard grid renderer
                        // arguments plus any declared parameters, a render-handler stub taking
                        // data, their own event stubs, and stubs for the editor's events when it
                        // has any.
                        this.BuidRendererFnBody(column.Renderer, column.IsInherited, "val,metadata, record, rowIndex, colIndex, store");
                        this.BuidRendererHandlerFnBody(column.RenderHandler, "data", column.IsInherited);
                        this.CreateComponentEvents(column);


                        //生成编辑器的事件（如果有事件）
                        if (column.Editor != null)
                        {
                            this.CreateComponentEvents(column.Editor);
                        }
                    }
                }
                else if (view is IEntityViewInfo)
                {
                    foreach (IEntityCategoryInfo category in (view as IEntityViewInfo).Categories)
                    {
                        foreach (FormFieldInfo field in category.Fields)
                        {
                            this.CreateComponentEvents(field);
                        }
                    }

                }
            }
        }

        private void CreateComponentEvents(IBaseComponent comp)
        {
            // A component with no event list is skipped entirely, including the display-field
            // renderer handled below.
            if (comp.Events == null)
            {
                return;
            }
            if (comp.Type == ComponentType.DisplayField)
            {
                // Display fields contribute a renderer stub from their FormatDisplay function;
                // when that property is not a FunctionInfo, the as-cast gives null and no stub is
                // made.
                this.BuidRendererFnBody(this.GetPropertyValue(comp.Properties, "FormatDisplay") as FunctionInfo, comp.IsInherited, "val");
            }

            foreach (IComponentEventInfo evt in comp.Events)
            {
                string comment = evt.Name;
                if (!string.IsNullOrEmpty(evt.Alias.ToString()))
                {
                    comment = evt.Alias.ToString() + ":" + comment;
                }
                this.CreateFunctionBody(evt.IsInherited, comment, evt.Handler, evt.Param);
            }
        }

        private void CreateToolbarEvents(MetadataList<IToolbarCategoryInfo> toolbar)
        {
            if (toolbar == null)
            {
                return;
            }
            foreach (IToolbarCategoryInfo category in toolbar)
            {
                // Categories without items and items without events are skipped.
                if (category.Items == null)
                {
                    continue;
                }
                foreach (IToolbarItemInfo item in category.Items)
                {

                    if (item.Events == null)
                    {
                        continue;
                    }
                    foreach (IComponentEventInfo evt in item.Events)
                    {
                        // Unlike other events, the doc line here always has the Alias:Name form,
                        // so an empty alias leaves a leading colon.
                        this.CreateFunctionBody(evt.IsInherited, evt.Alias.ToString() + ":" + evt.Name, evt.Handler, evt.Param);
                    }
                }
            }
        }
        private void BuidRendererFnBody(FunctionInfo fn, bool isInherited, string paraPrefix)
        {
            if (fn == null)
            {
                return;
            }

            string b = "";
            // Parameter names are appended after paraPrefix. With prefix "val" and parameters a
            // and b, the argument list becomes "val,a, b"; with no parameters it is just "val".
            foreach (ParameterInfo param in fn.Params)
            {
                if (b == "")
                {
                    b = param.Name;
                }
                else
                {
                    b = b + ", " + param.Name;
                }
            }
            if (b != "")
            {
                b = "," + b;
            }
            // System functions live in Ext.util.Format, so only custom function names get a stub.
            if (!FunctionInfoRegistry.RegistFnName.SysFunNames.Contains(fn.Name))
            {
                this.CreateFunctionBody(isInherited, "自定义格式化函数", fn.Name, paraPrefix + b);
            }
        }

        private void BuidRendererHandlerFnBody(string handler, string param, bool isInherited)
        {
            if (string.IsNullOrEmpty(handler))
            {
                return;
            }
            if (!FunctionInfoRegistry.RegistFnName.SysFunNames.Contains(handler))
            {
                this.CreateFunctionBody(isInherited, "Grid列的渲染函数", handler, param);
            }
        }

        private List<JSContent> newList = new List<JSContent>();

        private void CreateFunctionBody(bool isInherited, string comment, string funName, string argName = "")
        {
            // Inherited handlers belong to the parent page's script, so no stub is created for
            // them here.
            if (isInherited)
            {
                return;
            }

            JSContent item = new JSContent();
            item.Start = Comment + StartTag;
            item.FunName = funName;
            // For funName onLoad, argument sender and comment Load, the body reads ": function
            // (sender) {", then a ///<summary>Load</summary> line indented twelve spaces, a blank
            // line, and a closing brace indented eight spaces.
            item.Body = @": function (" + argName + @") {" + NEWLINE + SPACE + "    " + string.Format(Summary, comment) + NEWLINE + NEWLINE + SPACE + "}";
            item.End = Comment + EndTag;
            this.newList.Add(item);
        }

        #endregion

        //内部使用－－供模版引用
        public PageGeneratorHelper(string[] localLanguageSettings = null)
        {
            // The settings must be stored before ReInitFields, which builds the per-culture
            // resource lists from them.
            _localLanguageSettings = localLanguageSettings;
            ReInitFields();

        }

        public void ReInitFields()
        {
            // Resets everything that collects output across calls: stubs, the resource counter,
            // icons, old script and culture lists. pagesDataItem is not reset here, because
            // CreateRules sets it again.
            this.newList = new List<JSContent>();
            this.count = 0;
            this.ListIconCls = new List<string>();
            this.OldJS = string.Empty;
            ReInitCultrue(this._localLanguageSettings);

        }

        private void ReInitCultrue(string[] localLanguageSettings)
        {
            // Falls back to the system default languages when no local settings are given. Each
            // name is resolved by CultureInfo.GetCultureInfo, which throws for unknown culture
            // names, and a repeated name makes Dictionary.Add throw.
            string[] languageSettings = SystemInfo.DEFAULT_LANGUAGES;
            if (localLanguageSettings != null && localLanguageSettings.Length > 0)
            {
                languageSettings = localLanguageSettings;
            }
            CultureResource = new Dictionary<System.Globalization.CultureInfo, List<CultureRes>>();
            foreach (string languageSetting in languageSettings)
            {
                System.Globalization.CultureInfo ci = CultureInfo.GetCultureInfo(languageSetting);
                List<CultureRes> resList = new List<CultureRes>();
                CultureResource.Add(ci, resList);
            }
        }
        private string[] _localLanguageSettings = null;
        /// <summary>
        /// One list of resource entries per configured culture; StuffResource appends to every
        /// list, so all lists stay the same length and order.
        /// </summary>
        private Dictionary<System.Globalization.CultureInfo, List<CultureRes>> CultureResource = new Dictionary<CultureInfo, List<CultureRes>>();
        /// <summary>
        /// Shared sequence number for all resource names, so names stay unique within one
        /// generation run even when two components share a name.
        /// </summary>
        private int count = 0;

        internal List<CultureRes> GetResListByCulture(System.Globalization.CultureInfo culture)
        {
            // The indexer throws KeyNotFoundException for a culture that is not among the
            // configured languages.
            return this.CultureResource[culture];
        }


        /// <summary>
        /// One resource entry for one culture: the resource key plus a map from attribute name to
        /// the localized text.
        /// </summary>
        public class CultureRes
        {
            public string ResName { get; set; }

            private Dictionary<string, string> propNameValue = new Dictionary<string, string>();

            public Dictionary<string, string> PropNameValue
            {
                get { return propNameValue; }
                set { propNameValue = value; }
            }
            
        }

        public string CreateMultiResouce(MetadataList<IComponentPropertyInfo> properties)
        {
            string result = string.Empty;
            if (properties == null)
            {
                return result;
            }
            //没有多语言属性时直接返回
            if (properties.Where(p => p.Value is MultilingualField).Count() == 0)
            {
                return result;
            }

            // The owner's text is part of the key, e.g. the third resource of an owner shown as
            // "btnSave" is res_2_btnSave.
            string ResName = "res_" + (count++) + "_" + properties.Owner.ToString();
            Dictionary<string, MultilingualField> multTag = new Dictionary<string, MultilingualField>();

            foreach (IComponentPropertyInfo prop in properties.Where(p => p.Value is MultilingualField))
            {
                multTag.Add(prop.Name, prop.Value as MultilingualField);
            }

            this.StuffResource(ResName, multTag);

            return "meta:resourcekey=\"" + ResName + "\"";
        }
        /// <summary>
        /// 生成多语言资源
        /// </summary>
        /// <param name="item"></param>
        /// <param name="multiFiledName"></param>
        /// <returns></returns>
        public string CreateMultiResouce(object item, String multiFiledName)
        {
            return CreateMultiResouce(item, multiFiledName, "");
        }

        /// <summary>
        /// 生成多语言资源
        /// </summary>
        /// <param name="item"></param>
        /// <param name="multiFiledName"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public string CreateMultiResouce(object item, String multiFiledName, String tagName)
        {
            // Properties are read by reflection, so item only needs public properties with the
            // given names. A Name property is appended to the resource key when the type has one.
            Type type = item.GetType();

            string ResName = "res_" + (count++) + "_";
            if (type.GetProperty("Name") != null)
            {
                ResName += type.GetProperty("Name").GetValue(item, null).ToString();
            }
            Dictionary<string, MultilingualField> multTag = new Dictionary<string, MultilingualField>();
            string[] multArr = multiFiledName.Split(new char[] { ',' });
            string[] tagArr = tagName.Split(new char[] { ',' });
            for (int i = 0; i < multArr.Length; i++)
            {
                // A missing property stops the method and returns a message naming the property in
                // place of the attribute; the counter has already advanced and no resource entry
                // is recorded.
                if (type.GetProperty(multArr[i]) == null)
                {
                    return item.ToString() + ":代码生成时，在模型上没有找到属性：" + multArr[i];
                }
                string tag = multArr[i];
                // Tag names override property names only when both lists have the same length and
                // the tag is non-empty. BuildPageHead's ("Alias", "Title") stores Alias under
                // Title, while ("Prompt,PropertyAlias", "") keeps both property names because the
                // empty tag splits into one entry.
                if (tagArr.Length == multArr.Length)
                {
                    if (!string.IsNullOrEmpty(tagArr[i]))
                    {
                        tag = tagArr[i];
                    }
                }

                // A property that is not a MultilingualField is stored as null by the as-cast.
                multTag.Add(tag, type.GetProperty(multArr[i]).GetValue(item, null) as MultilingualField);
            }

            this.StuffResource(ResName, multTag);

            return "meta:resourcekey=\"" + ResName + "\"";
        }

        /// <summary>
        /// 创建多语言
        /// </summary>
        /// <param name="mainTag">存放多语言资源的主标签</param>
        /// <param name="multTag">存放多语言资源的相关标签名称</param>
        /// <returns></returns>
        private string CreateMultiResouce(string mainTag, Dictionary<string, MultilingualField> multTag)
        {
            // Used for grid columns, whose values are gathered by hand into multTag instead of
            // being read by reflection.
            string ResName = "res_" + (count++) + "_" + mainTag;
            this.StuffResource(ResName, multTag);
            return "meta:resourcekey=\"" + ResName + "\"";
        }


        /// <summary>
        /// 收集资源
        /// </summary>
        /// <param name="ResName"></param>
        /// <param name="item"></param>
        /// <param name="multiFiledName"></param>
        private void StuffResource(string ResName, Dictionary<string, MultilingualField> multFileds)
        {
            // For each culture, every field is resolved to that culture's text by GetValue and
            // stored under its tag, so the entries for one key line up across all cultures.
            foreach (var pair in CultureResource)
            {
                CultureRes res = new CultureRes();
                res.ResName = ResName;
                foreach (var pair1 in multFileds)
                {
                    res.PropNameValue.Add(pair1.Key, pair1.Value.GetValue (pair.Key));  
                }
                pair.Value.Add (res);

            }
        }
        #endregion

        public string CreateCriteriaFilters(MetadataList<IComponentFilterInfo> filters)
        {
            StringBuilder strFilter = new StringBuilder();

            // A list of one filter treats it as the root regardless of its Parent. Otherwise the
            // root is the single filter with no parent; Single throws when there is none or more
            // than one.
            if (filters.Count == 1)//只有根节点
            {
                this.CreateGroup(filters, filters[0], strFilter);
            }
            else
            {
                var root = filters.Where(f => string.IsNullOrEmpty(f.Parent)).Single();
                this.CreateGroup(filters, root, strFilter);
            }

            return strFilter.ToString();
        }

        private void CreateGroup(MetadataList<IComponentFilterInfo> filters, IComponentFilterInfo parentFilter, StringBuilder strFilter)
        {
            // Writes the group's logical Value and optional negation, then its children; the Items
            // wrapper is closed even when there are no children.
            strFilter.Append("<valrelio:FilterGroup  Value=\"" + parentFilter.Value + "\" " + GetIsNot(parentFilter.IsNot) + ">\r\n");
            strFilter.Append("<Items>\r\n");
            // Children are filters whose Parent equals this filter's Name. A child that has
            // children of its own becomes a nested group, and the others become leaf Filter tags,
            // so the markup follows the filter tree to any depth.
            List<IComponentFilterInfo> children = filters.Where(f => f.Parent == parentFilter.Name).ToList();
            foreach (IComponentFilterInfo item in children)
            {
                //判断是否有子节点，如果有，则为Group，否则为Filter
                if (filters.Where(f => f.Parent == item.Name).Count() == 0)
                {
                    CreateFilter(item, strFilter);
                }
                else//递归调用创建Group
                {
                    CreateGroup(filters, item, strFilter);
                }
            }
            strFilter.Append("</Items>\r\n");
            strFilter.Append("</valrelio:FilterGroup>\r\n");
        }

        private string GetIsNot(bool isNot)
        {
            if (isNot)
            {
                return "IsNot=\"true\"";
            }
            return string.Empty;
        }

        private void CreateFilter(IComponentFilterInfo filter, StringBuilder strFilter)
        {
            // Optional attributes are written only when non-empty, so a filter with only a name
            // renders as a bare Filter tag.
            strFilter.Append("<valrelio:Filter Name=\"" + filter.Name + "\" " + GetIsNot(filter.IsNot));
            if (!string.IsNullOrEmpty(filter.Path))
            {
                strFilter.Append(" Field =\"" + filter.Path + "\"");
            }
            if (!string.IsNullOrEmpty(filter.Operation))
            {
                strFilter.Append(" OP=\"" + filter.Operation + "\"");
            }
            if (!string.IsNullOrEmpty(filter.DefaultValue))
            {
                strFilter.Append(" Value=\"" + filter.DefaultValue + "\"");
            }

            // The CultureKey attribute is written under the same condition as Value, the filter's
            // default value, and not by testing CultureKey itself.
            if (!string.IsNullOrEmpty(filter.DefaultValue))
            {
                strFilter.Append(" CultureKey=\"" + filter.CultureKey + "\"");
            }
            strFilter.Append(" />");
        }
    }
}
