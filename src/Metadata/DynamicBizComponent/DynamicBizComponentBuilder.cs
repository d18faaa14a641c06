/*
 * Creates or edits a working copy of a business component's metadata and then publishes it. Each
 * constructor first looks up the target full name. If a component with that name exists, a deep
 * clone of it is loaded. Otherwise a simple component is derived from a source component and given
 * the target namespace and name. The builder methods change only this working copy, and most of
 * them first call CheckExist, which throws when no copy is held. SaveAndPublish publishes through
 * the assigned publish service and saves through the provider inside one transaction scope, then
 * raises a publish event.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Core.Transactions;
using VALRELIO.Runtime.Metadata.Model;
using System.Globalization;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Ioc;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    /// <summary>
    /// 动态业务组件的创建类，用于实现动态业务组件的创建和修改功能。
    /// </summary>
    public class DynamicBizComponentBuilder : MetadataBuilder
    {
        /// <summary>
        /// Answers existence checks, saves the working copy and produces gsql scripts; component
        /// objects themselves are read from MetadataEngineFactory.Engine.
        /// </summary>
        private readonly IMetadataProvider provider = new DefaultMetadataProvider();
        /// <summary>
        /// The working copy that every builder method edits. It is null only when the name-only
        /// constructor found no existing component.
        /// </summary>
        private IBizComponentInfo _bizComponentInfo;
        /// <summary>
        /// Assigned only through the PublishService setter. SaveAndPublish, UndoPublish, SetDisable
        /// and SetEnable all call it, so it must be set first.
        /// </summary>
        private IPublishService _publishService;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bizComp">业务组件</param>
        /// <param name="targetBizCompName">新的业务组件名称</param>
        /// <param name="newNamespace">新的命名空间</param>
        public DynamicBizComponentBuilder(IBizComponentInfo bizComp, string targetBizCompName, string newNamespace)
        {
            // The target full name joins the namespace and the target name. With a null
            // newNamespace, the source namespace "A.B" and the target "X" give "A.B.X".
            string fname;
            if (newNamespace == null)
            {
                fname = bizComp.Namespace + "." + targetBizCompName;
            }
            else
            {
                fname = newNamespace + "." + targetBizCompName;
            }

            //首先找一下动态业务组件是否存在，如果存在则加载现有的动态业务组件
            this.LoadDynamicBizComponent(fname);
            // An existing dynamic component wins: the loaded clone is kept unchanged, and the
            // source component only matters when nothing was found.
            if (_bizComponentInfo != null)
                return;

            // The derived copy is renamed so that its namespace and name form the same full name
            // that was just looked up.
            Trans(bizComp);
            _bizComponentInfo.Namespace = newNamespace ?? bizComp.Namespace;
            _bizComponentInfo.Name = targetBizCompName;

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcBizCompName">源业务组件名称</param>
        /// <param name="targetBizCompName">新的业务组件名称</param>
        /// <param name="newNamespace">新的命名空间</param>
        public DynamicBizComponentBuilder(string srcBizCompName, string targetBizCompName,string newNamespace):
            this(MetadataEngineFactory.Engine.GetObject<IBizComponentInfo>(srcBizCompName),targetBizCompName,newNamespace)
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bizComp">业务组件</param>
        /// <param name="targetBizCompName">新的业务组件名称</param>
        public DynamicBizComponentBuilder(IBizComponentInfo bizComp, string targetBizCompName):
            this(bizComp,targetBizCompName,null)
        {
            
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcBizCompName">源业务组件名称</param>
        /// <param name="targetBizCompName">新的业务组件名称</param>
        public DynamicBizComponentBuilder(string srcBizCompName, string targetBizCompName) :
            this(srcBizCompName, targetBizCompName, null)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dynamicBizCompName">动态业务组件名称</param>
        public DynamicBizComponentBuilder(string dynamicBizCompName)
        {
            //找一下动态业务组件是否存在，如果存在则加载现有的动态业务组件
            this.LoadDynamicBizComponent(dynamicBizCompName);
        }
        /// <summary>
        /// 获取动态业务组件
        /// </summary>
        public IBizComponentInfo BizComponentInfo
        {
            get { return _bizComponentInfo; }
        }

        /// <summary>
        /// 获取动态业务组件的全名
        /// </summary>
        public string FullName
        {
            get
            {
                // Reads the working copy directly, so it needs a loaded or created component. A
                // namespace of "A" and the name "X" give "A.X"; a null or empty namespace gives
                // just "X".
                string ns = _bizComponentInfo.Namespace;
                string name = _bizComponentInfo.Name;
                if (string.IsNullOrEmpty(ns))
                    return name;
                return ns + "." + name;
            }
        }

        /// <summary>
        /// 获取和设置动态业务组件的系统版本
        /// </summary>
        public string SysVersion
        {
            // Reads and writes the working copy only; a new value reaches storage when
            // SaveAndPublish saves it.
            get { return _bizComponentInfo.SysVersion; }
            set { _bizComponentInfo.SysVersion = value; }
        }

        /// <summary>
        /// 设置发布服务
        /// </summary>
        public IPublishService PublishService
        {
            // The property is write-only, so callers cannot read back which service is assigned.
            set { _publishService = value; }
        }

        private void LoadDynamicBizComponent(string dynamicBizCompName)
        {
            // Existence is decided by the provider, but the object is then fetched from the
            // metadata engine by the same name.
            if (provider.HasObject(dynamicBizCompName))
            {
                IBizComponentInfo currentObj = MetadataEngineFactory.Engine.GetObject<IBizComponentInfo>(dynamicBizCompName);
                // The builder keeps the DeepClone result rather than the engine's object, and
                // points that result's Engine at the current engine.
                this._bizComponentInfo = currentObj.DeepClone<IBizComponentInfo>();
                this._bizComponentInfo.Engine = MetadataEngineFactory.Engine;
            }
            else
            {
                // Null marks "not found". The three-argument constructor then builds a new copy,
                // while the name-only constructor leaves the builder empty, so its later edits
                // throw in CheckExist.
                _bizComponentInfo = null;
            }
        }

        /// <summary>
        /// 设置 动态业务组件的 中文名称
        /// </summary>
        /// <param name="culture">CultureInfo对象</param>
        /// <param name="alias">中文名称</param>
        public override void SetAlias(CultureInfo culture, string @alias)
        {
            this.CheckExist();
            // The alias is stored per culture, so setting one culture leaves the values for other
            // cultures as they were.
            _bizComponentInfo.Alias.SetValue(culture, @alias);
        }

        /// <summary>
        /// 设置 动态业务组件的 中文描述
        /// </summary>
        /// <param name="culture">CultureInfo对象</param>
        /// <param name="desc">中文描述</param>
        public override void SetDescription(CultureInfo culture, string desc)
        {
            this.CheckExist();
            _bizComponentInfo.Description.SetValue(culture, desc);
        }

        /// <summary>
        /// 动态业务组件的扩展数据
        /// </summary>
        public override IExtendDataList ExtData
        {
            get
            {
                return _bizComponentInfo.ExtData;
            }
        }

        /// <summary>
        /// 动态添加业务授权项
        /// </summary>
        /// <param name="authItemName">授权项名称</param>
        /// <param name="label">授权项标签</param>
        /// <param name="group">授权项分组</param>
        /// <param name="authorizationType">授权类型，应该满足业务数据授权要求</param>
        /// <param name="dataObjectType">数据类型,应该满足业务数据授权要求</param>
        /// <returns>AuthItemBuilder 授权项动态构造器</returns>
        public AuthItemBuilder AddAuthItem(string authItemName, AuthItemLabel label, string group, string authorizationType, string dataObjectType)
        {
            this.CheckExist();
            AuthItemBuilder builder;
            // An existing item with this name is overwritten field by field in place. Repeated
            // calls with the same name therefore update one item instead of adding duplicates.
            if (_bizComponentInfo.AuthItems.ContainsKey(authItemName))
            {
                //如果已经存在，则返回修改器
                IBizAuthItemInfo item = _bizComponentInfo.AuthItems[authItemName];
                builder = new AuthItemBuilder(item);

                IBizAuthItemInfo authItemInfo = builder.GetAuthItem();
                authItemInfo.Name = authItemName;
                authItemInfo.Label = label;
                authItemInfo.Group = group;
                authItemInfo.AuthorizationType =authorizationType;
                authItemInfo.DataObjectType = dataObjectType;
            }
            else
            {
                // A new item is created inside a fresh AuthItemBuilder and added to AuthItems, so
                // the returned builder refers to the same object the component now holds.
                builder = new AuthItemBuilder();
                IBizAuthItemInfo authItemInfo = builder.GetAuthItem();
                authItemInfo.Name = authItemName;
                authItemInfo.Label = label;
                authItemInfo.Group = group;
                authItemInfo.AuthorizationType = authorizationType;
                authItemInfo.DataObjectType = dataObjectType;
                _bizComponentInfo.AuthItems.Add(authItemInfo);
            }
            return builder;
        }

        /// <summary>
        /// 查找授权项
        /// </summary>
        /// <param name="authItemName">授权项名称</param>
        /// <returns>返回授权项动态构造器</returns>
        public AuthItemBuilder GetAuthItem(string authItemName)
        {
            // Unlike AddAuthItem there is no CheckExist here, and a missing name yields null
            // rather than an exception.
            if (_bizComponentInfo.AuthItems.ContainsKey(authItemName))
            {
                IBizAuthItemInfo item = _bizComponentInfo.AuthItems[authItemName];
                AuthItemBuilder builder = new AuthItemBuilder(item);
                return builder;
            }
            return null;
        }

        /// <summary>
        /// 动态添加业务活动(针对功能组件）
        /// </summary>
        /// <param name="activityName">业务活动名称</param>
        /// <param name="serviceName">服务名称</param>
        /// <param name="operationName">操作名称</param>
        /// <returns>返回业务活动动态构造器</returns>
        public ActivityBuilder AddServiceActivity(string activityName, string serviceName, string operationName)
        {
            this.CheckExist();
            ActivityBuilder builder;
            IBizActivityInfo activityInfo;
            // Same upsert pattern as AddAuthItem: an existing activity is reused, and otherwise a
            // new one is added before its fields are filled in.
            if (_bizComponentInfo.Activities.ContainsKey(activityName))
            {
                IBizActivityInfo activity = _bizComponentInfo.Activities[activityName];
                builder = new ActivityBuilder(activity);
                activityInfo = builder.GetBizActivity();
            }
            else
            {
                builder = new ActivityBuilder();
                activityInfo = builder.GetBizActivity();
                _bizComponentInfo.Activities.Add(activityInfo);
            }
            activityInfo.Name = activityName;
            activityInfo.MetadataObjectName = serviceName;
            activityInfo.OperationName = operationName;
            // Enabled is forced to true on every call, which also re-enables an existing activity
            // that had been disabled.
            activityInfo.Enabled = true;
            return builder;
        }

        /// <summary>
        /// 动态添加业务活动(针对UI组件）
        /// </summary>
        /// <param name="activityName">业务活动名称</param>
        /// <param name="pageName">页面名称</param>
        /// <param name="pageState">页面状态</param>
        /// <param name="flowNodeType">工作流节点类型</param>
        /// <param name="isDefault">是否是默认业务活动</param>
        /// <returns>返回业务活动动态构造器</returns>
        public ActivityBuilder AddUIActivity(string activityName, string pageName, string pageState,string flowNodeType, bool isDefault = false)
        {
            this.CheckExist();
            ActivityBuilder builder;
            IBizActivityInfo activityInfo;
            // Same upsert as AddServiceActivity, but the activity points at a page with a page
            // state and a workflow node type.
            if (_bizComponentInfo.Activities.ContainsKey(activityName))
            {
                IBizActivityInfo activity = _bizComponentInfo.Activities[activityName];
                builder = new ActivityBuilder(activity);
                activityInfo = builder.GetBizActivity();
            }
            else
            {
                builder = new ActivityBuilder();
                activityInfo = builder.GetBizActivity();
                _bizComponentInfo.Activities.Add(activityInfo);
            }
            activityInfo.Name = activityName;
            activityInfo.MetadataObjectName = pageName;
            activityInfo.PageState = pageState; 
            activityInfo.FlowNodeType = flowNodeType;
            activityInfo.Enabled = true;
            // Delegates to SetDefaultActivity, which also clears the default flag on every other
            // activity. With isDefault false, the current default is left alone.
            if (isDefault)
            {
                this.SetDefaultActivity(activityName);
            }
            return builder;
        }

        /// <summary>
        /// 修改业务活动
        /// </summary>
        /// <param name="activityName">业务活动名称</param>
        /// <returns>返回业务活动动态构造器</returns>
        public ActivityBuilder GetActivity(string activityName)
        {
            // Returns null for an unknown name and does not call CheckExist.
            if (_bizComponentInfo.Activities.ContainsKey(activityName))
            {
                IBizActivityInfo activity = _bizComponentInfo.Activities[activityName];
                ActivityBuilder builder = new ActivityBuilder(activity);
               return builder;
            }
            return null;
        }

        /// <summary>
        /// 动态移除业务授权项
        /// </summary>
        /// <param name="authItemName">业务授权项名称</param>
        public void RemoveAuthItem(string authItemName)
        {
            this.CheckExist();
             // Unlike RemoveBizActivity, there is no name check here; the collection's Remove
             // receives the name directly.
             _bizComponentInfo.AuthItems.Remove(authItemName);
        }

        /// <summary>
        /// 动态移除业务活动
        /// </summary>
        /// <param name="activityName">业务活动名称</param>
        public void RemoveBizActivity(string activityName)
        {
            this.CheckExist();
            if (_bizComponentInfo.Activities.ContainsKey(activityName))
            {
                IBizActivityInfo item = _bizComponentInfo.Activities[activityName];
                // A Bill-type form must keep at least one activity. With exactly one activity
                // left, the call throws before anything is removed.
                if (_bizComponentInfo is IBizFormInfo && (_bizComponentInfo as IBizFormInfo).BizFormType == BizFormType.Bill && _bizComponentInfo.Activities.Count == 1)
                    throw new Exception("Bill类型必须有一个业务活动,不能删除最后一个业务活动");
                _bizComponentInfo.Activities.Remove(activityName);
                // Keeps a default activity after deleting the default one. Removing default A from
                // [A, B] leaves B as the new default; removing a non-default activity changes no
                // flags.
                if (item.IsDefaultActivity&& _bizComponentInfo .Activities.Count >0)
                {
                    _bizComponentInfo.Activities[0].IsDefaultActivity = true; 
                }
            }
        }

        /// <summary>
        /// 检查一下动态业务组件是否已经存在
        /// </summary>
        private void CheckExist()
        {
            if (_bizComponentInfo == null)
            {
                // Raised whenever the builder holds no component, for example after the name-only
                // constructor found nothing.
                throw new VALRELIOMetadataException("000018$NOT_FOUND_DYNAMICBIZCIOMONENT",  new object[]{ ""});
            }
        }

        /// <summary>
        /// 获取测试用的gsql
        /// </summary>
        /// <param name="compInfo">元数据对象</param>
        /// <returns>gsql脚本</returns>
        public string GetGsqlScript(IBizComponentInfo compInfo)
        {
            // Works on the component that is passed in, not on the working copy, so no CheckExist
            // is needed.
            return provider.GetGsqlScript(compInfo);
        }


        /// <summary>
        /// 保存并发布动态业务组件。
        /// </summary>
        public IBizComponentInfo SaveAndPublish(PublishOptions options = null)
        {
            this.CheckExist();
            // Publish runs first, then Save. Complete is reached only if both succeed, so a
            // failure in either one leaves the scope uncompleted when it is disposed.
            using (DefaultTransactionScope tx = new DefaultTransactionScope())
            {
                try
                {
                    _publishService.Publish(_bizComponentInfo, options);
                    provider.Save(_bizComponentInfo);
                    tx.Complete();
                    // The publish event is raised after Complete but still inside the try, so a
                    // failure here is also wrapped as a publish failure.
                    DynamicBizComponentManager us = new DynamicBizComponentManager();
                    us.OnPublishEvent(_bizComponentInfo);
                }
                catch (Exception ex)
                {
                    // Every failure is wrapped in a metadata exception carrying the component's
                    // full name, with the original exception as the inner cause.
                    throw new VALRELIOMetadataException(ex, "000016$FAILURE_PUBLISH_DYNAMICBIZCIOMONENT", new object[] { _bizComponentInfo.FullName });
                }
                // Returns the builder's working copy itself, which later builder calls can still
                // change.
                return _bizComponentInfo;
            }
        }


        /// <summary>
        /// 取消发布动态业务组件。
        /// </summary>
        internal void UndoPublish()
        {
            this.CheckExist();
            // Acts on the working copy as held in memory, including any edits that were never
            // saved.
            _publishService.UndoPublish(_bizComponentInfo);
        }


        /// <summary>
        /// 禁用动态业务组件。
        /// </summary>
        /// <param name="fullName">动态业务组件的全名</param>
        internal void SetDisable(string fullName)
        {
            this.CheckExist();
            // Acts on the working copy; the fullName argument is not read.
            _publishService.SetDisable(_bizComponentInfo);
        }


        /// <summary>
        /// 启用动态业务组件。
        /// </summary>
        /// <param name="fullName">动态业务组件的全名</param>
        internal void SetEnable(string fullName)
        {
            CheckExist();
            // Like SetDisable, this passes the working copy to the publish service and ignores
            // fullName.
            _publishService.SetEnable(_bizComponentInfo);
        }

        /// <summary>
        /// 设置默认业务活动
        /// </summary>
        /// <param name="activityName">业务活动名称</param>
        public void SetDefaultActivity(string activityName)
        {
            this.CheckExist();
            // The current default is remembered first so that it can be restored if activityName
            // matches nothing.
            IBizActivityInfo activityInfo=null;
            foreach (IBizActivityInfo item in _bizComponentInfo.Activities)
            {
               if (item.IsDefaultActivity)
                {
                    activityInfo = item;
                    break;
                }
            }
            bool hasActivity = false;
            foreach (IBizActivityInfo item in _bizComponentInfo.Activities)
            {
                // Names are compared case-insensitively. With [A (default), B],
                // SetDefaultActivity("b") makes B the default and clears A.
                if (item.Name.Equals(activityName, StringComparison.OrdinalIgnoreCase))
                {
                    item.IsDefaultActivity = true;
                    hasActivity = true;
                }
                else
                {
                    item.IsDefaultActivity = false;
                }
            }

            // No match clears every flag in the loop, so the previous default is restored. With [A
            // (default), B], calling with "c" leaves A as the default.
            if (!hasActivity && activityInfo != null)
                activityInfo.IsDefaultActivity = true; ;
        }

        private void Trans (IBizComponentInfo  bizcomp )
            {
            // Replaces any working copy with a simple component derived from the source. The
            // constructor sets the namespace and name afterwards.
            _bizComponentInfo = bizcomp.CreateSimpleBizComponent();
        }

    }
}
