/*
 * A mapping control that lists, per property, the business dimensions under control, together with
 * an ExecutionMode.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.BizDim;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public interface IDimMappingControlInfo:IMappingControlInfo
    {
		//业务维度执行类型
        ExecutionMode ExecuteType { get; set; }

        NoKeyNotifierList<IPropertyDimControlInfo> ControlledDimensions { get; }
    }
}
