/*
 * Metadata for one statement parameter, holding its data type and direction, serialized as
 * "parameter".
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("parameter")]
	#endregion

	public class SqlParamInfo : AbstractMetadataObject, ISqlParamInfo
	{
        [NotNullOrEmptyValidator]
        [ObjectValidator]
        public DataType ParamDataType
        {
            get {
                return this.dataType;
            }
            // Unlike Direction, this setter always calls OnOwnerAwareFieldChanged with the old and
            // new DataType under the member name "dataType", even when notification is off. Only
            // OnPropertyChanged depends on NotifyEnabled. The old value is read before assignment
            // so both calls receive the previous DataType.
            set {
                if (this.NotifyEnabled)
                {
                    DataType oldValue = this.ParamDataType;
                    this.dataType = value;
                    this.OnOwnerAwareFieldChanged(oldValue, value, "dataType");
                    this.OnPropertyChanged("ParamDataType", oldValue, value);
                }
                else
                {
                    DataType oldValue = this.ParamDataType;
                    this.dataType = value;
                    this.OnOwnerAwareFieldChanged(oldValue, value, "dataType");
                }
            }
        }

		public DirectionType Direction {
			get {
				return this.direction;
			}
			set {
				if (this.NotifyEnabled) {
					var oldValue = this.direction;
					this.direction = value;
					this.OnPropertyChanged("Direction", oldValue, value);
				} else {
					this.direction = value;
				}
			}
		}
        
        /// <summary>
        /// The "dataType" member name passed in the ParamDataType setter matches the field declared
        /// below.
        /// </summary>
        private DirectionType direction;
        private DataType dataType;
	}
}
