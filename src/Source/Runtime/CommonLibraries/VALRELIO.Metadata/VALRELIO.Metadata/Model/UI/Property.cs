/*
 * Holds one named component property: a value whose changes are tracked, and a default value that
 * carries XStreamOmitField and is set without any notification.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
	[XStreamAlias("compProperty")]
	public  class ComponentPropertyInfo : AbstractMetadataObject, IComponentPropertyInfo
	{
		
		private object value;
		[XStreamOmitField]
        private object defaultValue;
		public object DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				this.defaultValue = value;
			}
		}
		public object Value
		{
			get
			{
				return this.value;
			}
			set
			{
				if (NotifyEnabled)
				{
					object oldValue=this.Value;
					this.value = value;
					// Ownership is handed over only when both the old and new values are null or
					// IOwnerAware. Replacing null with an owner-aware object, or one such object
					// with another, is reported, while replacing a string with an owner-aware
					// object skips the handoff. Because each side is checked first, the casts
					// cannot fail.
					if (this.value == null || this.value is IOwnerAware)
					{
						if (oldValue == null || oldValue is IOwnerAware)
						{
							OnOwnerAwareFieldChanged((IOwnerAware)oldValue, (IOwnerAware)value, "value");
						}
					}
					OnPropertyChanged("Value", oldValue, value);
				}
				else
				{
					object oldValue = this.Value;
					this.value = value;
					if (this.value == null || this.value is IOwnerAware)
					{
						if (oldValue == null || oldValue is IOwnerAware)
						{
							OnOwnerAwareFieldChanged((IOwnerAware)oldValue, (IOwnerAware)value, "value");
						}
					}
				}
			}
		}

        
	}
}
