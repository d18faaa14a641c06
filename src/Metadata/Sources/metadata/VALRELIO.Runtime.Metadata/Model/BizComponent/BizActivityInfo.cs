/*
 * Describes one activity a business component triggers: its type, the target metadata object name,
 * and the page state, flow node type or operation name that applies to that type. Most setters
 * raise OnPropertyChanged with old and new values only while NotifyEnabled is on. Enabled is a
 * plain field that starts true and raises no change. Name is redeclared to attach validators
 * requiring a non-empty value of at most 50 characters. Url is computed by BizFormUtils.GetUrl on
 * each read, and Params is a list created on first access with this object as its owner.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 描述业务组件触发的页面活动信息
    /// </summary>
    [XStreamAlias("bizActivity")]
    public class BizActivityInfo : AbstractMetadataObject, IBizActivityInfo
    { 

        /// <summary>
        /// Leaves every field at its default, except Enabled, which its initializer sets to true;
        /// the parameter list is not created yet.
        /// </summary>
        public BizActivityInfo()
        { }		
        private BizActivityType activityType;

        /// <summary>
        /// 活动类型
        /// </summary>
        public BizActivityType ActivityType
        {
            get
            {
                return activityType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is read before the field is overwritten so OnPropertyChanged
                    // can report both, for example Page to Flow; with notifications off, the value
                    // is written silently.
                    BizActivityType old = this.activityType;
                    this.activityType = value;
                    this.OnPropertyChanged("ActivityType", old, value);
                }
                else
                {
                    this.activityType = value;
                }
            }
        }

        /// <summary>
        /// Defaults to false; the setter raises a change only while NotifyEnabled is on.
        /// </summary>
        private Boolean isDefaultActivity;

        /// <summary>
        /// 是否是周转箱的默认活动 
        /// 注意:这个属性只针对包含周转箱的BOM组件
        /// </summary>
        public Boolean IsDefaultActivity
        {
            get
            {
                return isDefaultActivity;
            }
            set
            {
                if (NotifyEnabled)
                {
                    Boolean old = this.isDefaultActivity;
                    this.isDefaultActivity = value;
                    this.OnPropertyChanged("IsDefaultActivity", old, value);
                }
                else
                {
                    this.isDefaultActivity = value;
                }
            }
        }

        private String metadataObjectName;

        /// <summary>
        /// 页面、流程、搜索视图等的元数据对象名称
        /// </summary>
        public String MetadataObjectName
        {
            get
            {
                return metadataObjectName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // Captured before the write; the change is raised even if the same name is
                    // assigned again.
                    String old = this.metadataObjectName;
                    this.metadataObjectName = value;
                    this.OnPropertyChanged("MetadataObjectName", old, value);
                }
                else
                {
                    this.metadataObjectName = value;
                }
            }
        }

        private String pageState;

        /// <summary>
        /// 如果是页面类型的活动，则为页面状态 AbstractPageMetadata.PageState
        /// </summary>
        public String PageState
        {
            get
            {
                return pageState;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.pageState;
                    this.pageState = value;
                    this.OnPropertyChanged("PageState", old, value);
                }
                else
                {
                    this.pageState = value;
                }
            }
        }

        private String flowNodeType;

        /// <summary>
        /// 如果是流程类型的活动，则为流程节点类型，如初始节点、结束节点等
        /// @see SysProcessUtils.GetProcessNodeType()
        /// </summary>
        public String FlowNodeType
        {
            get
            {
                return flowNodeType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.flowNodeType;
                    this.flowNodeType = value;
                    this.OnPropertyChanged("FlowNodeType", old, value);
                }
                else
                {
                    this.flowNodeType = value;
                }
            }
        }

        private String operationName;

        /// <summary>
        /// 如果是服务类型的活动，则为服务的操作名称
        /// </summary>
        public String OperationName
        {
            get
            {
                return operationName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    String old = this.operationName;
                    this.operationName = value;
                    this.OnPropertyChanged("OperationName", old, value);
                }
                else
                {
                    this.operationName = value;
                }
            }
        }

        /// <summary>
        /// Overridden only to carry the validators: an empty name or one longer than 50 characters
        /// fails validation, while storage stays in the base Name.
        /// </summary>
        [NotNullOrEmptyValidator(), StringLengthValidator(50)]
        public override String Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Starts at true, so an activity counts as enabled until set otherwise; the setter writes
        /// the field directly and never checks NotifyEnabled.
        /// </summary>
        private Boolean enabled = true;

        public Boolean Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Nothing is stored here; each read calls BizFormUtils.GetUrl with this activity, so the
        /// result is built fresh every time.
        /// </summary>
        public String Url
        {
            get
            {
                return BizFormUtils.GetUrl(this);
            }
        }

        /// <summary>
        /// Stays null until Params is first read.
        /// </summary>
        private MetadataList<VALRELIO.Runtime.Metadata.Model.UI.ParameterInfo> pageParams;

        /// <summary>
        /// 页面参数
        /// </summary>
        public MetadataList<VALRELIO.Runtime.Metadata.Model.UI.ParameterInfo> Params
        {
            get
            {
                // Created lazily with this activity as owner and the list name "params", so
                // callers can add parameters without null checks; later reads return the same
                // list.
                if (pageParams == null)
                {
                    pageParams = new MetadataList<VALRELIO.Runtime.Metadata.Model.UI.ParameterInfo>(this, "params");
                }
                return this.pageParams;
            }
        }
    }
}
