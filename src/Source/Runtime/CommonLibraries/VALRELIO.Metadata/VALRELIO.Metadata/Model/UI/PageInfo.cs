/*
 * Describes a page as a root metadata object. The constructor creates its params and layout
 * objects, and it also holds lazily created lists of properties, events, data items, query plans,
 * actions, views, states, data rules and view rules, each built with the page as owner. Properties
 * are reconciled against CompPropertyRegistry on each read, so stored values carry over when the
 * registered set for pages changes size. Rules merges the page's own DataRules with entity-level
 * rules, which are fetched once through RuleInfoHelper and cached until ReLoadEnityRules clears
 * them. Query plans and query views in this document reach these lists by looking up their parent
 * page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Model.UI.Rules;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.Service;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 页面
    /// </summary>
    [XStreamAlias("page")]
    [RootMetadataObject("page", RootObjectType.Page)]
    [PageMetadataName]
    public class PageInfo : AbstractRootMetadataObject, IPageInfo
    {
        private string parentPageName;
        private bool isAbstracted;
        /// <summary>
        /// 布局
        /// </summary>
        private LayoutInfo layout;
        private MetadataList<IComponentPropertyInfo> properties;
        private MetadataList<IComponentEventInfo> events;
        /// <summary>
        /// The field needs the verbatim prefix because params is a C# keyword.
        /// </summary>
        private PageParamsInfo @params;
        private MetadataList<IDataItem> dataContext;
        private MetadataList<IQueryPlan> queryPlans;
        private MetadataList<IActionInfo> actions;
        private MetadataList<IBaseView> views;
        private MetadataList<IStateInfo> states;
        private MetadataList<IDataRuleInfo> dataRules;
        private MetadataList<IViewRuleInfo> viewRules;
        /// <summary>
        /// Cache of entity rules. Unlike the other fields, it carries XStreamOmitField. It is
        /// filled on the first read of Rules and reset only by ReLoadEnityRules.
        /// </summary>
        [XStreamOmitField]
        private List<IDataRuleInfo> entityRules;
        public PageInfo()
        {
            // Params and layout are created here and registered as owner-aware children with null
            // as the old value; neither has a setter, so both stay non-null for the life of the
            // page.
            @params = new PageParamsInfo();
            this.OnOwnerAwareFieldChanged(null, @params, "Params");
            this.layout = new LayoutInfo();
            this.OnOwnerAwareFieldChanged(null, layout, "Layout");
        }

        
        public bool IsAbstracted
        {
            get { return isAbstracted; }
            set {
                if (NotifyEnabled)
                {
                    bool oldVal = this.isAbstracted;
                    this.isAbstracted = value;
                    this.OnPropertyChanged("IsAbstracted", oldVal, value);
                }
                else {
                    this.isAbstracted = value;
                }
            }
        }
        public ComponentType Type
        {
            // Always reports Page; the setter discards its value.
            get { return ComponentType.Page; }
            set {
                
            }
        }
        public PageParamsInfo Params
        {
            get
            {
                return @params;
            }
        }
        public MetadataList<IDataItem> DataContext
        {

            get
            {
                if (dataContext == null)
                {
                    dataContext = new MetadataList<IDataItem>(this, "dataContext");
                }
                return dataContext;
            }
        }

        public MetadataList<IQueryPlan> QueryPlans
        {
            get
            {
                if (queryPlans == null)
                {
                    queryPlans = new MetadataList<IQueryPlan>(this, "queryPlans");
                }
                return queryPlans;
            }
        }

        public MetadataList<IActionInfo> Actions
        {
            get
            {
                if (actions == null)
                {
                    actions = new MetadataList<IActionInfo>(this, "actions");
                }
                return actions;
            }
        }

       

        public LayoutInfo Layout
        {
            get { return layout; }
        }
        /// <summary>
        /// 父页面
        /// </summary>
        public string ParentPageName
        {
            get { return parentPageName; }
            set {

                if (NotifyEnabled)
                {

                    var oldValue = this.parentPageName;
                    this.parentPageName = value;

                    this.OnPropertyChanged("ParentPageName", oldValue, value);
                }
                else {

                    this.parentPageName = value;
                }
            }
        }

        public MetadataList<IStateInfo> States
        {
            get
            {
                if (states == null)
                {
                    states = new MetadataList<IStateInfo>(this, "states");
                }
                return states;
            }
        }

        public MetadataList<IBaseView> Views
        {
            get
            {
                if (views == null)
                {
                    views = new MetadataList<IBaseView>(this, "views");
                }
                return views;
            }
        }

        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.Page;
            }
        }

        public MetadataList<IComponentPropertyInfo> Properties
        {
            get
            {
                // On the first read, the list is built and filled from the registry entries for
                // pages.
                if (this.properties == null)
                {
                    properties = new MetadataList<IComponentPropertyInfo>(this, "properties");
                    CompPropertyRegistry.InitProperty(properties, ComponentType.Page);
                }
                else {
                    // Later reads compare the stored count with the registry's. If they differ,
                    // say three stored against four registered, a fresh list of four is filled
                    // from the registry, the three stored values are copied onto entries with the
                    // same names, and the fresh list replaces the stored one. A null registry
                    // result, or equal counts, keeps the stored list as it is, even if the names
                    // differ.
                    IList<ComponentPropertyInfo> props= CompPropertyRegistry.GetProperties(ComponentType.Page);
                    if (props != null && properties.Count != props.Count) {
                        MetadataList<IComponentPropertyInfo> newProperties = new MetadataList<IComponentPropertyInfo>(this, "properties");
                        CompPropertyRegistry.InitProperty(newProperties, ComponentType.Page);
                        // Events on the new list are paused while values are copied, and the
                        // finally block resumes them even if a copy throws.
                        newProperties.BeginPauseEvent();
                        try
                        {
                            foreach (var item in this.properties) {
                                var sProps = newProperties.Where(c => c.Name == item.Name);
                                // A value is copied only when exactly one new entry has that name,
                                // so values whose names are not in the registry are dropped.
                                if (sProps.Count() == 1)
                                {
                                    sProps.Single().Value = item.Value;
                                }
                            }
                        }
                        finally {
                            newProperties.EndPauseEvent();
                        }
                        this.properties = newProperties;
                        
                    }
                }

                return this.properties;
            }
        }
        /// <summary>
        /// Returns null rather than throwing when no property has that name; reading Properties
        /// here can also trigger the reconciliation above.
        /// </summary>
        public IComponentPropertyInfo GetProperty(string propertyName)
        {
            if (Properties.Contains(propertyName))
            {
                return Properties[propertyName];
            }
            return null;
        }

        public MetadataList<IComponentEventInfo> Events
        {
            get
            {
                if (events == null)
                {
                    events = new MetadataList<IComponentEventInfo>(this, "events");
                }
                return events;
            }
        }
       
        public   List<IDataRuleInfo> Rules{
            get{
                // A new list is built on each read, so adding to it changes nothing on the page;
                // entity rules come first, followed by the page's own DataRules.
                List<IDataRuleInfo> rules = new List<IDataRuleInfo>();
                if (entityRules == null)
                {
                    entityRules=RuleInfoHelper.GetEnityRules(Engine, this);
                }
                foreach (IDataRuleInfo rule in entityRules)
                {
                    // Each entity rule is renamed to the name GetUniqueName derives from the
                    // current DataRules names. The rename is written onto the cached rule object
                    // itself, so it persists across reads.
                    rule.Name=
                        RuleInfoHelper.GetUniqueName(  this.DataRules.Select(r=>r.Name).ToArray(),
                            rule.Name);
                    rules.Add(rule);
                }
            
                rules.AddRange(DataRules);
                return rules;
            }
        }
        public MetadataList<IDataRuleInfo> DataRules
        {
            get {
                if (dataRules == null)
                {
                    dataRules = new MetadataList<IDataRuleInfo>(this, "dataRules");
                }
                return dataRules; 
            }
        }

        public MetadataList<IViewRuleInfo> ViewRules
        {
            get {
                if (viewRules == null)
                {
                    viewRules = new MetadataList<IViewRuleInfo>(this, "viewRules");
                }
                return viewRules;
            }
        }

        /// <summary>
        /// Same lookup as GetProperty, but by event name; it returns null when the event is absent.
        /// </summary>
        public IComponentEventInfo GetEvent(string eventName)
        {
            if (Events.Contains(eventName))
            {
                return Events[eventName];
            }
            return null;
        }
        /// <summary>
        /// 重新加载实体规则
        /// </summary>
        public void ReLoadEnityRules() {
            // Only drops the cache; the rules are fetched again on the next read of Rules.
            entityRules = null;
        }
    }
}
