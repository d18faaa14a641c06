/*
 * Checks a page's metadata and logs every problem it finds into the shared ValidationResults. Each
 * problem is logged against the ValidationURI path of the object at fault. The attribute hands out
 * a new validator, and DoValidate stores the results sink and the current target in fields before
 * running the checks. It first checks that names are unique, using one dictionary shared by the
 * page's actions, views, toolbar entries, tabs and entity fields. It then checks that any parent
 * page exists and is abstract. A further routine matches inherited components against the parent
 * page's components by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;
using VALRELIO.Runtime.Metadata.Model.UI.TreeView;
using VALRELIO.Runtime.Metadata.Model.UI.TreeGridView;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Service
{
    #region PageMetadataNameAttribute
    /// <summary>
    /// 描述元数据步路的验证器特性。
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class PageMetadataNameAttribute : ValidatorAttribute
    {
        #region Methods

        /// <summary>
        /// 创建验证器对象
        /// </summary>
        /// <param name="targetType">目标类型</param>
        /// <returns>验证器对象</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Every call gets a new validator, so the per-call fields below start empty for each
            // created validator.
            return new PageMetadataNameValidator();
        }

        #endregion
    }
    #endregion
    #region PageMetadataNameValidator
    /// <summary>
    /// 路径命名的验证器
    /// </summary>
    public class PageMetadataNameValidator : AbstractMetadataValidator
    {
        #region Properties
        /// <summary>
        /// 获取验证失败的消息模板。
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            // Messages are built inline by each check and passed straight to LogValidationResult,
            // so no template text is needed.
            get { return string.Empty; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// DoValidate sets these fields before any check runs. The private helpers read
        /// _validationResults and _currentTarget from here rather than taking them as parameters,
        /// so those helpers depend on DoValidate having run first.
        /// </summary>
        private object _objectToValidate;
        private object _currentTarget;
        private ValidationResults _validationResults;
        /// <summary>
        /// 执行验证。
        /// </summary>
        /// <param name="objectToValidate">要验证的值。</param>
        /// <param name="currentTarget">要验证的对象。</param>
        /// <param name="validationUri">当前被验证的对象的URI路径。</param>
        /// <param name="validationResults">验证结果。</param>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            _objectToValidate = objectToValidate;
            _currentTarget = currentTarget;
            _validationResults = validationResults;
            // The direct cast throws InvalidCastException for a value that is not a PageInfo; it
            // is not logged as a validation result.
            var page = (PageInfo)objectToValidate;
            // Both checks always run, and their messages add up in the same results, with name
            // clashes logged before parent-page problems.
            this.CheckNameUniqueness(page);
            this.CheckPageAbstracted(page);
        }
        /// <summary>
        /// A flat record of one component's name, path and inherited flag, used to compare a child
        /// page's components with its parent's.
        /// </summary>
        private class InheritedModel
        {
            public string ComponentName { get; set; }
            public string ObjectPath { get; set; }
            public bool IsInherited { get; set; }
        }

        private void CheckPageAbstracted(PageInfo page)
        {

            // A page with no parent name has nothing to inherit, so no parent checks apply.
            if (string.IsNullOrEmpty(page.ParentPageName))
            {
                return;
            }
            // A null result is taken to mean the parent is missing, and the message is logged at
            // the child's ParentPageName property path.
            var _page = page.Engine.TryGetObject<IPageInfo>(page.ParentPageName);
            if (_page == null)
            {
                string missingText = "子页面【" + page.FullName + "】继承的父页面【'" + page.ParentPageName + "'】不存在。";
                this.LogValidationResult(_validationResults, missingText, _currentTarget, new ValidationURI(MetadataPath.Combine(page.ObjectPath, "ParentPageName"), ""));
                return;
            }
            if (!_page.IsAbstracted)
            {
                string messageText = "父页面【'" + _page.FullName
                    + "'】必须是抽象的才可以被子页面【" + page.FullName + "】继承。";
                this.LogValidationResult(_validationResults, messageText, _currentTarget, new ValidationURI(MetadataPath.Combine(page.ObjectPath, "ParentPageName"), ""));
            }
        }

        /// <summary>
        /// For each component on this page flagged IsInherited, this looks for a parent component
        /// with the same name, using ordinal string equality. For example, if the child has an
        /// inherited toolbar item "Save" and the parent lists only "SaveAll", a message is logged
        /// at the child item's ObjectPath.
        /// </summary>
        private void CheckInheritedIntegrality(PageInfo page)
        {
            if (string.IsNullOrEmpty(page.ParentPageName))
            {
                return;
            }
            var _page = page.Engine.GetObject<IPageInfo>(page.ParentPageName);
            var parentNames = this.GetInheritedModels(_page);//记录父页面的组件。
            var thisNames = this.GetInheritedModels(page);//记录当前页面的组件
            string messageText;
            foreach (var name in thisNames.Where(x => x.IsInherited))
            {
                var list = parentNames;
                if (!list.Any(x => x.ComponentName == name.ComponentName))
                {
                    messageText = page.FullName + "中继承的组件【" + name.ComponentName
                        + "】已损坏。（它在父页面【'" + _page.FullName
                        + "'】中被删除或改名了）";
                    this.LogValidationResult(_validationResults, messageText, _currentTarget,
                        new ValidationURI(name.ObjectPath, ""));
                }
            }
        }
        /// <summary>
        /// 获取所有组件名称(视图，工具栏，验证视图里的各种字段，结果视图里的各种字段)
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        private List<InheritedModel> GetInheritedModels(IPageInfo page)
        {
            // For each top-level view, this collects the view itself and every toolbar item, but
            // not toolbar categories. It then adds the fields, columns or tabs of that view's
            // kind. Views nested in containers are not visited.
            var names = new List<InheritedModel>();
            foreach (var view in page.Views)
            {
                this.AddName(names, view.Name, view.IsInherited, view.ObjectPath);
                foreach (var item in view.Toolbar)
                {
                    var items = item.Items.ToList();//防止集合被修改
                    items.ForEach(x => this.AddName(names, x.Name, x.IsInherited, x.ObjectPath));
                }
                // Because of continue, only the first matching interface contributes. A view that
                // is both entity and grid adds only its fields.
                if ((object)view is IEntityViewInfo)
                {
                    var categorys = ((object)view as IEntityViewInfo).Categories;
                    foreach (var category in categorys)
                    {
                        var fields = category.Fields.ToList();//防止集合被修改
                        fields.ForEach(x => this.AddName(names, x.Name, x.IsInherited, x.ObjectPath));
                    }
                    continue;
                }
                if ((object)view is IGridViewInfo)
                {
                    var columns = ((object)view as IGridViewInfo).Columns.ToList();//防止集合被修改
                    columns.ForEach(x => this.AddName(names, x.Name, x.IsInherited, x.ObjectPath));
                    continue;
                }
                if ((object)view is ITabViewInfo)
                {
                    var tabs = ((object)view as ITabViewInfo).Tabs.ToList();//防止集合被修改
                    tabs.ForEach(x => this.AddName(names, x.Name, x.IsInherited, x.ObjectPath));
                    continue;
                }
                //本期不支持TreeView和树型网格中的子项集合的名字校验。
            }
            return names;
        }

        private void AddName(List<InheritedModel> names, string name, bool isInherited, string objectPath)
        {
            names.Add(new InheritedModel { ComponentName = name, IsInherited = isInherited, ObjectPath = objectPath });
        }
        /// <summary>
        /// All names share one dictionary, and actions are registered first. For example, if an
        /// action and a view are both named "List", the message points at the view's path.
        /// </summary>
        private void CheckNameUniqueness(PageInfo page)
        {
            Dictionary<string, string> componentNames = new Dictionary<string, string>();
            foreach (IActionInfo action in page.Actions)
            {
                this.Check(componentNames, action, action.Name, action.ObjectPath);
            }

            // 检查视图名称是否唯一。
            List<IBaseView> views = new List<IBaseView>();
            // Container views are flattened one level only. Views inside a container that is
            // itself nested are never added to the list.
            foreach (var view in page.Views)
            {
                views.Add(view);
                if ((object)view is IContainerViewInfo)
                {
                    views.AddRange(((object)view as IContainerViewInfo).Views.ToArray());
                }
            }

            // Only the first matching type branch runs, and every branch also checks the toolbar.
            // A view matching none of the types has only its own name registered, and its toolbar
            // is not checked.
            foreach (IBaseView item in views)
            {
                this.Check(componentNames, item, item.Name, item.ObjectPath);

                // 检查工具栏按钮上的名称是否唯一。
                if (item is ToolbarViewInfo)
                {
                    this.CheckToolbarViewInfo(item, componentNames);
                }
                // 检查查询视图的字段组名称和字段名称是否唯一。
                else if (item is QueryViewInfo)
                {
                    this.CheckQueryViewInfo(item, componentNames);
                }
                // 检查实体视图的字段组名称和字段名称是否唯一。
                else if (item is EntityViewInfo)
                {
                    this.CheckEntityViewInfo(item, componentNames);
                }
                // 检查网格视图的列名名称是否唯一。
                else if (item is GridViewInfo)
                {
                    this.CheckGridViewInfo(item, componentNames);
                }
                // 检查表格视图的页面名称是否唯一。
                else if (item is TabViewInfo)
                {
                    this.CheckTabViewInfo(item, componentNames);
                }
                // 检查树型视图的可节点名称是否唯一。
                else if (item is TreeViewInfo)
                {
                    this.CheckTreeViewInfo(item, componentNames);
                }
                // 检查树型网格视图的列和树形字段是否唯一。
                else if (item is TreeGridViewInfo)
                {
                    this.CheckTreeGridViewInfo(item, componentNames);


                }
            }
        }


        private void CheckTreeGridViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            // Toolbar names go into the shared dictionary, but tree-grid column names are not
            // registered for uniqueness.
            this.CheckToolbarViewInfo(item, componentNames);

            TreeGridViewInfo tgView = item as TreeGridViewInfo;
            //树形网格的特殊验证
            //绑定的字段必须是在列中存在
            string MasterColumnID = tgView.Properties["MasterColumnID"].Value.ToString();
            // The tree field must match a column Name exactly. For example, MasterColumnID "Code"
            // with columns "Id" and "Name" logs a message at the MasterColumnID property path.
            if (!tgView.Columns.Any(c =>
            {
                return c.Name == MasterColumnID;
            }))
            {
                string messageText = tgView.Name + " 里的‘树形字段['" + MasterColumnID + "']’在绑定的列中不存在。";
                this.LogValidationResult(_validationResults, messageText, _currentTarget,
                    new ValidationURI(tgView.Properties["MasterColumnID"].ObjectPath, ""));
            }
        }


        /// <summary>
        /// Tree views add only their toolbar names; their node items are not checked.
        /// </summary>
        private void CheckTreeViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            this.CheckToolbarViewInfo(item, componentNames);
        }

        private void CheckTabViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            this.CheckToolbarViewInfo(item, componentNames);
            TabViewInfo tabView = item as TabViewInfo;
            // Tab names compete with every other name on the page, not just with sibling tabs.
            foreach (ITabInfo tab in tabView.Tabs)
            {
                this.Check(componentNames, tab, tab.Name, tab.ObjectPath);
            }
        }

        /// <summary>
        /// Grid views add only their toolbar names; grid column names are not registered here.
        /// </summary>
        private void CheckGridViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            this.CheckToolbarViewInfo(item, componentNames);
        }

        private void CheckEntityViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            this.CheckToolbarViewInfo(item, componentNames);
            EntityViewInfo entityView = item as EntityViewInfo;
            // Fields from all categories share the dictionary, so the same field name in two
            // categories is reported. Category names themselves are not registered.
            foreach (IEntityCategoryInfo category in entityView.Categories)
            {
                foreach (FormFieldInfo field in category.Fields)
                {
                    this.Check(componentNames, field, field.Name, field.ObjectPath);
                }
            }
        }

        private void CheckQueryViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            // Query views are checked the same way as entity views: toolbar names first, then the
            // fields of every category.
            this.CheckEntityViewInfo(item, componentNames);
        }

        private void CheckToolbarViewInfo(IBaseView item, Dictionary<string, string> componentNames)
        {
            // Each category name is registered before its items, so an item named like its own
            // category is reported at the item's path.
            foreach (IToolbarCategoryInfo category in item.Toolbar)
            {
                this.Check(componentNames, category, category.Name, category.ObjectPath);
                foreach (IToolbarItemInfo field in category.Items)
                {
                    this.Check(componentNames, field, field.Name, field.ObjectPath);
                }
            }
        }

        /// <summary>
        /// The first occurrence of a name wins, and the dictionary keeps its path. Each later
        /// duplicate is logged at its own path, compared with the default case-sensitive ordinal
        /// comparer. For example, "Save" on an action then on two toolbar items gives two messages,
        /// one for each toolbar item.
        /// </summary>
        private void Check(Dictionary<string, string> componentNames, object objectToValidate, string name, string path)
        {
            if (componentNames.ContainsKey(name))
            {
                string messageText = "名称【'" + name + "'】，已被使用。";
                this.LogValidationResult(_validationResults, messageText, _currentTarget,
                   new ValidationURI(path, ""));
            }
            else
            {
                componentNames.Add(name, path);
            }
        }
        #endregion
    }
    #endregion
}
