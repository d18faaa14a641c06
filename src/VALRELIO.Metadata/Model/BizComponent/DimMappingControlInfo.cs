/*
 * Holds the execution mode for dynamic authorization control and the list of per-property
 * dimension control entries. The list is created in the constructor with this object as owner
 * under the key "controlledDimensions", and it is exposed without a setter. The same list instance
 * therefore lasts for the object's life, and callers change its contents rather than replace it.
 * ExecuteType raises a changed event only when NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.BizDim;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    [XStreamAlias("dimMappingControlInfo")]
    public class DimMappingControlInfo : AbstractMetadataObject, IDimMappingControlInfo
    {
        private ExecutionMode executeType;
        private NoKeyNotifierList<IPropertyDimControlInfo> controlledDimensions;

        /// <summary>
        /// 动态权控的执行方式，分为跳过执行和继续执行两种方式
        /// </summary>
        public ExecutionMode ExecuteType
        {
            get
            {
                return executeType;
            }
            set
            {
                if (NotifyEnabled)
                {
                    ExecutionMode oldValue = this.executeType;
                    executeType = value;
                    OnPropertyChanged("ExecuteType", oldValue, value);
                }
                else
                {
                    executeType = value;
                }
            }
        }

        public NoKeyNotifierList<IPropertyDimControlInfo> ControlledDimensions
        {
            get
            {
                return controlledDimensions;
            }
        }

        public DimMappingControlInfo()
        {
            controlledDimensions = new NoKeyNotifierList<IPropertyDimControlInfo>(this, "controlledDimensions");
        }
    }
}
