/*
 * Models one view rule: an expression with a data source string, an on/off flag that starts
 * enabled, and a lazily built list of items typed by IViewRuleItemInfo. Each setter stores the new
 * value and, only while NotifyEnabled holds, passes the property name with old and new values to
 * OnPropertyChanged.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 表示视图规则信息。
    /// </summary>
    [XStreamAlias("viewRuleInfo")]
    public class ViewRuleInfo : AbstractMetadataObject, IViewRuleInfo
    {

        private string expression;
        private string dataSource;

        public string DataSource
        {
            get { return dataSource; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = dataSource;
                    dataSource = value;
                    OnPropertyChanged("DataSource", old, value);
                }
                else dataSource = value;
            }
        }



        /// <summary>
        /// 获得或设置表达式。
        /// </summary>
        public string Expression
        {
            get { return expression; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = expression;
                    expression = value;
                    OnPropertyChanged("Expression", old, value);
                }
                else expression = value;
            }
        }

        /// <summary>
        /// Defaults to true, so a newly constructed rule counts as enabled until set otherwise.
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// 获取或设置一个值，指示是否启用。
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // No equality check is made, so assigning the current value still calls
                // OnPropertyChanged when notification is on.
                if (NotifyEnabled)
                {
                    var old = enabled; ;
                    enabled = value;
                    OnPropertyChanged("Enabled", old, value);
                }
                else enabled = value;
            }
        }

        private MetadataList<IViewRuleItemInfo> items;

        /// <summary>
        /// 获取视图规则成员集合。
        /// </summary>
        public MetadataList<IViewRuleItemInfo> Items
        {
            get
            {
                // Created once on first read, owned by this rule under the name items.
                if (items == null)
                    items = new MetadataList<IViewRuleItemInfo>(this, "items");

                return items;
            }
        }
    }
}
