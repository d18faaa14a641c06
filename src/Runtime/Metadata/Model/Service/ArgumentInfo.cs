/*
 * Describes one argument with a data type and a validated name. The DataType setter always calls
 * OnOwnerAwareFieldChanged with the old and new value under the field name "dataType". Only the
 * OnPropertyChanged call depends on NotifyEnabled.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
namespace VALRELIO.Runtime.Metadata.Model.Service
{
    /// <summary>
    /// the argument definition.
    /// </summary>
    [XStreamAlias("argument")]
    public class ArgumentInfo : AbstractMetadataObject, IArgumentInfo
    {
        private DataType dataType;

        /// <summary>
        /// dataType of the Argument
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.ObjectValidator]
        public DataType DataType
        {
            get { return dataType; }
            set
            {
                if (NotifyEnabled)
                {
                    DataType old = this.DataType;
                    this.dataType = value;
                    OnOwnerAwareFieldChanged(old, value, "dataType");
                    OnPropertyChanged("DataType", old, value);
                }
                else
                {
                    // The owner-aware notification runs even when NotifyEnabled is false, so this
                    // branch must also read the old value before assigning.
                    DataType old = this.DataType;
                    this.dataType = value;
                    OnOwnerAwareFieldChanged(old, value, "dataType");
                }
            }

        }

        /// <summary>
        /// name of the argument.
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.NotNullOrEmptyValidator]
        [Validation.Validators.Entity.IdentificationStringValidator]
        [Validation.Validators.Entity.IdentificationStringCSKeywordValidator]
        public new string Name
        {
            // Name is redeclared only to attach validators (required, identification string, not a
            // C# keyword). The value still lives in the base Name.
            get { return base.Name; }
            set { base.Name = value; }
        }
    }
}
