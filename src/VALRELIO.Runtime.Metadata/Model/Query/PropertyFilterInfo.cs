/*
 * Filter that compares one query property with another named by ComparePropertyName. GSqlBuilder
 * looks that name up among the query entity's properties and uses its first compiled column. The
 * setter reports a change only when NotifyEnabled is set.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Validation.Validators.Query;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// 属性过滤。属性的对比
    /// </summary>
    [XStreamAlias("propertyFilterInfo")]
    public class PropertyFilterInfo : FilterInfo,IPropertyFilterInfo
    {
        private string comparePropertyName;

        /// <summary>
        /// 比较的属性名称
        /// 该属性名称实际上是一个变量名，该变量实际可以指向任意查询属性对象
        /// </summary>
        [PropertyNameValidator]
        public string ComparePropertyName
        {
            get { return comparePropertyName; }
            set
            {
                if (NotifyEnabled)
                {
                    // This getter does not replace null, so the old value reported can be null.
                    string old = ComparePropertyName;
                    comparePropertyName = value;
                    OnPropertyChanged("ComparePropertyName", old, value);
                }
                else
                {
                    comparePropertyName = value;
                }
            }
        }
    }
}
