/*
 * Fixed filter metadata, serialized under the alias "fixedFilter", that adds a literal comparison
 * value, held as a string, to the inherited property name and operator.
 */
using VALRELIO.Runtime.Metadata.Validation.Validators.Query;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    /// <summary>
    /// 固定条件元数据对象
    /// </summary>
    [XStreamAlias("fixedFilter")]
    public  class FixedFilterInfo : FilterInfo , IFixedFilterInfo
    {
        private string compareValue;
        /// <summary>
        /// 比较值
        /// </summary>
        [FixedFilterCompareValueValidator]
        public string CompareValue
        {
            get 
            { 
                return compareValue; 
            }
            set 
            {
                if (NotifyEnabled)
                {
                    // Captured before assignment so that OnPropertyChanged receives the previous
                    // value; with NotifyEnabled false the value changes silently.
                    string oldValue = CompareValue;
                    this.compareValue = value;

                    OnPropertyChanged("CompareValue" , oldValue , value );
                }
                else
                {
                    this.compareValue = value;
                }
            }
        }  
    }
}
