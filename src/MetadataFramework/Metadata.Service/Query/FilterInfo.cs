/*
 * Abstract base for query filter metadata that holds the name of the queried object property and
 * the comparison operator. Subclasses such as the fixed filter build on it. Both setters follow
 * one pattern: when NotifyEnabled is true they read the old value, store the new one, and then
 * call OnPropertyChanged with the property name, old value and new value; when it is false they
 * only store.
 */
using VALRELIO.Runtime.Metadata.Validation.Validators.Query;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public abstract class FilterInfo : AbstractMetadataObject , IFilterInfo
    {
        private string queryPropertyName;
        private Operator  @operator;
         
        /// <summary>
        /// 对象属性名称
        /// </summary>
        [PropertyNameValidator]
        [QueryPropertyNameIsFilterableValidator]
        public string QueryPropertyName
        {
            get
            {
                return queryPropertyName;
            }
            set
            {
                if (NotifyEnabled)
                {
                    // The old value is read before the field is overwritten, and OnPropertyChanged
                    // is raised even when the new value equals the old one.
                    string oldValue = QueryPropertyName;
                    this.queryPropertyName = value;

                    OnPropertyChanged("QueryPropertyName" , oldValue , value );
                }
                else
                {
                    this.queryPropertyName = value;
                }
            }
        }
   
        /// <summary>
        /// 操作符
        /// </summary>
        public Operator Operator
        {
            get
            {
                return @operator;
            }
            set
            {
                if( NotifyEnabled)
                {
                    Operator oldValue = Operator;
                    this.@operator = value;
                    OnPropertyChanged("Operator" , oldValue , value );
                }
                else
                {
                    this.@operator = value;
                }
            }
        }
    }
}
