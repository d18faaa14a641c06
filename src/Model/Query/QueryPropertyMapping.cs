/*
 * Maps one query property to an entity property, serialized under the alias "mapping", with the
 * property name and the related entity alias as its two stored fields. Both setters follow one
 * pattern: when NotifyEnabled is true they capture the old value, store the new one, then call
 * OnPropertyChanged with the name and both values. Otherwise they store the value with no event.
 */
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.Query;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Query;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
	/// <summary>
	/// 表示查询属性到实体属性的映射关系
	/// </summary>
	[XStreamAlias( "mapping" )]
	public class QueryPropertyMapping : AbstractMetadataObject, IQueryPropertyMapping
	{
	    private string relatedEntityAlias;
	    private string propertyName;
	    /// <summary>
	    /// Redeclares Name with new and forwards both the get and the set to the base member, so
	    /// reads and writes reach the same value.
	    /// </summary>
	    public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}     

        // 对应的ioc.meta.xml文件中的<mapping propertyName="" relatedEntityAlias="" ></mapping>节点定义
        [PropertyMappingPropertyNameValidator]
        public string PropertyName
        {
            get { return propertyName; }
            set 
            {
                if (NotifyEnabled)
                {
                    // The old value must be read before the field is overwritten; otherwise the
                    // change event would report the new value twice.
                    string old = PropertyName;
                    propertyName = value;
                    OnPropertyChanged("PropertyName",old, value);
                }
                else
                    propertyName = value; 
            }
        }

        // 对应的ioc.meta.xml文件中的<mapping propertyName="" relatedEntityAlias="" ></mapping>节点定义
        [PropertyMappingEntityAliasValidator]
        public string RelatedEntityAlias
        {
            get { return relatedEntityAlias; }
            set 
            {
                if (NotifyEnabled)
                {
                    string old = RelatedEntityAlias;
                    relatedEntityAlias = value;
                    OnPropertyChanged("RelatedEntityAlias", old, value);
                }else
                    relatedEntityAlias = value; 
            }
        }
	}
}
