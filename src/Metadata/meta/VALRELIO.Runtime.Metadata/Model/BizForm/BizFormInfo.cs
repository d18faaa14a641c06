/*
 * Holds the metadata for a business form component and resolves its related objects on demand. The
 * master entity, diagram, template, pages and events are stored by name and built or looked up
 * through Engine on first access; the resolved objects are left out of serialization. Changing the
 * master entity name drops the cached entity and events, and after load any events and service
 * activities that point at a different entity are pruned. The page list combines referenced
 * BizPage objects with custom pages, turns a legacy custom URL kept in ExtData into a custom page
 * plus a default activity, and then keeps customPages in step with later list edits. The detail
 * template subclass changes only the reported object type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Metadata.Model.Diagram;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BizForm;
using VALRELIO.Runtime.Metadata.Validation.Validators.BizComponent;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.UI;
using System.Data;
using VALRELIO.Runtime.Metadata.Model.Entity;
using System.Globalization;
using VALRELIO.Runtime.Metadata.Model.Event;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 表示业务表单构件 BizFormInfo 
    /// </summary>
    [RootMetadataObject("bizForm", RootObjectType.DataModelingBizForm)]
    [XStreamAlias("bizForm")]
    public class BizFormInfo : BizComponentInfo, IBizFormInfo
    {
        /// <summary>
        /// Built lazily by InitBizEvents from the master entity's events, and not serialized, so it
        /// is rebuilt after load.
        /// </summary>
        [XStreamOmitField]
        private NoKeyNotifierList<IBizEventInfo> bizFormEvents;//业务模型事件
        private BizFormType bizFormType;
        private List<IBizCustomPageInfo> customPages;
        [XStreamOmitField]
        private EntityDiagram diagram;
        private string diagramName;
        [XStreamOmitField]
        private BizEntityInfo masterEntity;
        private string masterEntityName;
        [XStreamOmitField]
        private NoKeyNotifierList<IBizPageBaseInfo> pages;
        [XStreamOmitField]
        private IBizFormTemplateInfo template;
        private string templateName;
       

        /// <summary>
        /// customPages is the only collection created up front, because deserialized custom pages
        /// land here before Pages is first built.
        /// </summary>
        public BizFormInfo()
        {
            customPages = new List<IBizCustomPageInfo>();
        }

        /// <summary>
        /// Overridden only to attach the uniqueness validator; the value comes straight from the
        /// base class.
        /// </summary>
        [DefaultActivityUniqueValidator]
        public override IBizActivityInfo DefaultActivity
        {
            get
            {
                return base.DefaultActivity;
            }
        }


        public override RootObjectType ObjectType
        {
            get { return RootObjectType.DataModelingBizForm; }
        }


        /// <summary>
        /// Returns the form's own event list instead of the base list; the first access runs
        /// InitBizEvents, which also clears base.Events.
        /// </summary>
        public override NoKeyNotifierList<IBizEventInfo> Events
        {
            get
            {
                if (bizFormEvents == null)
                {
                    InitBizEvents();
                }
                return bizFormEvents;
            }
        }

        /// <summary>
        /// Runs after deserialization, so events and service activities are checked against the
        /// master entity name that was loaded.
        /// </summary>
        protected override void OnAfterLoad()
        {
            base.OnAfterLoad();
            RemoveOldMasterEntity();
        }

        public string MasterEntityName
        {
            get { return masterEntityName; }
            set
            {
                // The old value is captured before the change check, and PropertyChanged is raised
                // whenever NotifyEnabled is set, even if the name did not change.
                String oldValue = this.masterEntityName;
                if (masterEntityName != value)
                {
                    this.masterEntityName = value;
                    // Clearing both caches makes the next MasterEntity or Events access rebuild
                    // from the new entity name.
                    masterEntity = null;
                    if (bizFormEvents != null)
                    {
                        bizFormEvents.Clear();
                    }
                    bizFormEvents = null;
                }
                if (NotifyEnabled)
                    OnPropertyChanged("MasterEntityName", oldValue, value);
            }
        }

        public string DiagramName
        {
            get { return diagramName; }
            set
            {
                string oldValue = diagramName;
                diagramName = value;
                // Only a real change drops the cached diagram, so the next Diagram access looks up
                // the new name.
                if (oldValue != value)
                {
                    diagram = null;
                }
                if (NotifyEnabled)
                    OnPropertyChanged("DiagramName", oldValue, value);
            }
        }

        public IBizFormTemplateInfo Template
        {
            get
            {
                // With no template name, null is returned without a lookup; otherwise the template
                // is fetched once under a double-checked lock.
                if (string.IsNullOrEmpty(templateName))
                {
                    return null;
                }
                if (template == null)
                {
                    lock (this)
                    {
                        if (template == null)
                        {
                            template = Engine.GetObject<IBizFormTemplateInfo>(templateName);
                        }
                    }
                }
                return template;
            }
            set
            {
                // The setter keeps the name in step with the object, so a null template also
                // clears templateName; no change notification is raised.
                template = value;
                if (template != null)
                    templateName = template.FullName;
                else
                    templateName = null;
            }
        }

        public BizFormType BizFormType
        {
            get { return bizFormType; }
            set
            {
                // The old value is read only when notification is on, because it is needed only
                // for OnPropertyChanged.
                if (NotifyEnabled)
                {
                    BizFormType oldValue = bizFormType;
                    bizFormType = value;
                    OnPropertyChanged("BizFormType", oldValue, value);
                }
                else
                {
                    bizFormType = value;
                }
            }
        }


        [ObjectValidator]
        public IBizEntityInfo MasterEntity
        {
            get
            {
                // A form without a master entity name is treated as an invalid model, so any
                // caller of MasterEntity, including Events, throws here.
                if (string.IsNullOrEmpty(masterEntityName))
                {
                    throw new Exception("模型错误，业务组件必须有主实体");
                }
                if (masterEntity == null)
                {
                    lock (this)
                    {
                        if (masterEntity == null)
                        {
                            // The entity is created as a wrapper named by masterEntityName rather
                            // than fetched from Engine, and is marked as the master owned by this
                            // form.
                            masterEntity = new BizEntityInfo(this, masterEntityName);
                            masterEntity.Owner = this;
                            masterEntity.MemberName = "masterEntity";
                            masterEntity.IsMasterEntity = true;
                        }
                    }
                }
                return masterEntity;
            }
        }

        public EntityDiagram Diagram
        {
            get
            {
                // TryGetObject can return null, so while the diagram is missing every access tries
                // the lookup again under the lock.
                if (diagram == null && this.Engine != null && !string.IsNullOrEmpty(diagramName))
                {
                    lock (this)
                    {
                        if (diagram == null && this.Engine != null && !string.IsNullOrEmpty(diagramName))
                        {
                            diagram = this.Engine.TryGetObject<EntityDiagram>(diagramName);
                            if (diagram != null)
                            {
                                // Subscribing forwards the diagram's property changes as changes
                                // of this form.
                                diagram.MetadataPropertyChanged += new PropertyChangedHandler(diagram_MetadataPropertyChanged);
                            }
                        }
                    }
                }
                return diagram;
            }
        }

        [BizFormPagesValidator]
        public NoKeyNotifierList<IBizPageBaseInfo> Pages
        {
            get
            {
                if (pages == null)
                {
                    lock (this)
                    {
                        if (pages == null)
                        {
                            InitBizPages();
                        }
                    }
                }
                return pages;
            }
        }

        /// <summary>
        /// Re-raises the diagram's change with the original sender and arguments.
        /// </summary>
        private void diagram_MetadataPropertyChanged(object sender, PropertyChangedArgs args)
        {
            FirePropertyChanged(sender, args);
        }
        /// <summary>
        /// 如果主实体发生变化，则信号值事件也要变化
        /// </summary>
        public void RemoveOldMasterEntity()
        {
            //remove events
            if (bizFormEvents != null) {
                // Runs only if events were already built, and walks a snapshot so removing items
                // does not break the loop; events naming the current master entity are kept.
                foreach (var ev in Events.ToArray())
                {
                    if (ev.MetadataObjectName != this.masterEntityName)
                    {
                        Events.Remove(ev);
                    }
                }
            }
            foreach (var act in Activities.ToArray())
            {
                // Only service activities are checked against the master entity; activities of
                // other types stay whatever they target.
                if (act.ActivityType == BizActivityType.ServiceActivity && act.MetadataObjectName != this.masterEntityName)
                {
                    Activities.Remove(act);
                }   
            }

        }
        private void InitBizPages()
        {
            pages = new NoKeyNotifierList<IBizPageBaseInfo>(this, "pages");
            try
            {
                // Events are paused while the list is filled and resumed in the finally block even
                // if building fails.
                pages.BeginPauseEvent();

                foreach (var obj in RefMetadataObjects)
                {
                    // Each referenced object of type BizPage becomes a BizPageInfo; other
                    // referenced types are ignored.
                    if (obj.ObjectType == RootObjectType.BizPage)
                    {
                        BizPageInfo p = new BizPageInfo(this, obj.MetadataObjectName);
                        pages.Add(p);
                    }
                }

                //老版本url处理
                if (this.BizFormType == BizFormType.Custom)
                {
                    string url = ExtData.GetValue("CustomUrl");
                    string comment = ExtData.GetValue("CustomUrlComment");
                    // Either value alone is enough to convert; for example a URL with no comment
                    // gives a page whose description is the empty string.
                    if (!string.IsNullOrWhiteSpace(url) || !string.IsNullOrWhiteSpace(comment))
                    {
                        BizCustomPageInfo page = new BizCustomPageInfo() { Url = url, Name = "DefaultPage",Namespace = this.FullName };
                        if (comment == null) comment = string.Empty;
                        if (url == null) url = string.Empty;
                        page.Alias.SetValue(CultureInfo.CurrentCulture, "默认页面");
                        page.Description.SetValue(CultureInfo.CurrentCulture, comment);
                        // Removing both keys means the conversion happens once, since the next
                        // build finds no legacy values.
                        ExtData.RemoveByKey("CustomUrl");
                        ExtData.RemoveByKey("CustomUrlComment");
                        customPages.Add(page);
                        //把当前界面扮演为传统界面

                        this.BizFormType = BizFormType.Bill;

                        // The new activity is marked default only when no existing activity is, so
                        // at most one default is added here.
                        bool defaultActivityExists = this.Activities.Count(a => a.IsDefaultActivity == true) > 0;
                        //默认活动
                        BizActivityInfo active = new BizActivityInfo() { Name = "DefaultActivity", 
                                                                         ActivityType = BizActivityType.UIActivity, 
                                                                         IsDefaultActivity = !defaultActivityExists, 
                                                                         MetadataObjectName = page.FullName
                        };
                        active.Alias.SetValue(CultureInfo.CurrentCulture, "默认活动");
                        // The activity targets the new custom page through the page's full name.
                        Activities.Add(active);
                    }
                }
                // Custom pages, both deserialized and just converted, go after the referenced
                // pages; the ListChanged handler is attached only after these adds, so they are
                // not added to customPages a second time.
                foreach (var cus in customPages)
                {
                   
                    pages.Add(cus);
                }

                //监听页面变化，如果是定制页面，则把定制页面加到customPages中去
                pages.ListChanged += pages_ListChanged;
            }
            finally
            {
                pages.EndPauseEvent();
            }
        }

        void pages_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Mirrors custom page adds, removals and replacements from Pages into customPages;
            // other page types are ignored.
            if (sender != pages) return;
            switch(e.ActionType) { 
            case ActionType.Add:
                if (e.NewValue is IBizCustomPageInfo)
                {
                    customPages.Add(e.NewValue as IBizCustomPageInfo);
                }
                break;
            case ActionType.Remove:
                if (e.OldValue is IBizCustomPageInfo)
                {
                    customPages.Remove(e.OldValue as IBizCustomPageInfo);
                }
                break;
            case ActionType.Replace:
                if (e.OldValue is IBizCustomPageInfo)
                {
                    customPages.Remove(e.OldValue as IBizCustomPageInfo);
                }
                if (e.NewValue is IBizCustomPageInfo)
                {
                    customPages.Add(e.NewValue as IBizCustomPageInfo);
                }
                break;
            }
        }

        private void InitBizEvents()
        {
            // Only the form's own list is used, so the base event list is emptied before the
            // form's events are built.
            base.Events.Clear();
            bizFormEvents = new NoKeyNotifierList<IBizEventInfo>(this, "bizFormEvents");
            BizEntityInfo master = this.MasterEntity as BizEntityInfo;
            if (master != null)
            {
                foreach (var ev in master.TargetEntity.GetAllEvents())
                {
                    // Only entity events whose ExtData has S_ExposeAsBizEvent set to "true" become
                    // form events, each bound to the master entity name and this engine.
                    if (ev.ExtData.HasExtendData("S_ExposeAsBizEvent", "true"))
                    {
                        BizEventInfo bf = new BizEventInfo();
                        bf.MetadataObjectName = masterEntityName;
                        bf.EventName = ev.Name;
                        bf.Engine = this.Engine;
                        bizFormEvents.Add(bf);
                    }
                }
            }
        }
        /// <summary>
        /// 所有自定义界面
        /// </summary>
        public List<IBizCustomPageInfo> CustomPages
        {
            // Returns the live list, so changes made through it skip the Pages list.
            get { return customPages; }
        }


        public override IBizComponentInfo CreateSimpleBizComponent()
        {
            // The deep clone does not carry Engine over, so it is set again here.
            BizFormInfo resource = this.DeepClone<BizFormInfo>();
            resource.Engine = this.Engine;
            // When this object reports itself as a form template, the clone stores this object's
            // full name as its template name, so its Template resolves back to this object.
            if (this.ObjectType == RootObjectType.BizFormTemplate)
            {
                resource.templateName = this.FullName;
            }

            return resource;
        }
    }

    /// <summary>
    /// Behaves like BizFormInfo in every way except the root object type it reports.
    /// </summary>
    [RootMetadataObject("bizFormDetailTemplate", RootObjectType.DataModelingBizFormDetailTemplate)]
    [XStreamAlias("bizFormDetailTemplate")]
    public class BizFormDetailTemplateInfo : BizFormInfo, IBizFormDetailTemplateInfo
    {      

        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.DataModelingBizFormDetailTemplate;
            }
        }
    }
}
