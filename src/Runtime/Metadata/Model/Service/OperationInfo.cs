/*
 * Describes one service operation: whether it is exported, its return type, its transaction type,
 * its arguments and its operation events, plus a validated name. The constructor creates both
 * lists with this object as owner and fixed names, and neither list has a setter. The IsExport and
 * TransactionType setters raise OnPropertyChanged only when NotifyEnabled is set. ReturnType
 * always calls OnOwnerAwareFieldChanged under the field name "returnType" and also raises
 * OnPropertyChanged when notifications are enabled.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Common;

namespace VALRELIO.Runtime.Metadata.Model.Service
{
    [XStreamAlias("operation")]
    public class OperationInfo : AbstractMetadataObject, IOperationInfo
    {
        private bool isExport;

        /// <summary>
        /// is to be exported for service
        /// </summary>
        public bool IsExport
        {
            get { return isExport; }
            set
            {

                if (NotifyEnabled)
                {
                    // The value is read through the property before the assignment, which captures
                    // the value the change event reports as old.
                    bool old = this.IsExport;
                    this.isExport = value;
                    OnPropertyChanged("IsExport", old, value);
                }
                else
                    this.isExport = value;
            }
        }

        private DataType returnType;

        /// <summary>
        /// return type of the operation
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.ObjectValidator]
        public DataType ReturnType
        {
            get { return returnType; }
            set
            {
                if (NotifyEnabled)
                {
                    DataType old = this.ReturnType;
                    this.returnType = value;
                    OnOwnerAwareFieldChanged(old, value, "returnType");
                    OnPropertyChanged("ReturnType", old, value);
                }
                else
                {
                    // As with ArgumentInfo.DataType, the owner-aware call is made in both
                    // branches; only the property-changed event depends on NotifyEnabled.
                    DataType old = this.ReturnType;
                    this.returnType = value;
                    OnOwnerAwareFieldChanged(old, value, "returnType");
                }
            }
        }

        private TransactionType transactionType;
        /// <summary>
        /// TransactionType of the operation
        /// </summary>	
        public TransactionType TransactionType
        {
            get { return transactionType; }
            set
            {
                if (NotifyEnabled)
                {
                    TransactionType old = this.TransactionType;
                    this.transactionType = value;
                    // The old and new enum values are passed as they are, so listeners receive
                    // both transaction types.
                    OnPropertyChanged("TransactionType", old, value);
                }
                else
                    this.transactionType = value;
            }
        }

        private MetadataList<IArgumentInfo> arguments;

        /// <summary>
        /// list of arguments of the operation
        /// </summary>
        [Validation.Validators.Entity.MetadataListValidator]
        public MetadataList<IArgumentInfo> Arguments
        {
            get { return arguments; }
        }

        private MetadataList<IOperationEventInfo> operationEvents;

        /// <summary>
        /// operation and event list
        /// </summary>
        [Validation.Validators.Entity.MetadataListValidator]
        public MetadataList<IOperationEventInfo> OperationEvents
        {
            get { return operationEvents; }
        }

        public OperationInfo()
        {
            // The list names passed here, "arguments" and "operationEvents", equal the field
            // names.
            this.arguments = new MetadataList<IArgumentInfo>(this, "arguments");
            this.operationEvents = new MetadataList<IOperationEventInfo>(this, "operationEvents");
        }

        /// <summary>
        /// Name of the operation.
        /// </summary>
        [VALRELIO.Runtime.Validation.Validators.NotNullOrEmptyValidator]
        [Validation.Validators.Entity.IdentificationStringValidator]
        [Validation.Validators.Entity.IdentificationStringCSKeywordValidator]
        public new string Name
        {
            // Name is redeclared with new so the operation name gets required,
            // identification-string and non-keyword validation. The value is still stored in the
            // base class.
            get { return base.Name; }
            set { base.Name = value; }
        }
    }
}
