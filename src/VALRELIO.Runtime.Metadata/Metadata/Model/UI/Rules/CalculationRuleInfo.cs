using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    /// <summary>
    /// 计算元数据
    /// </summary>
    public abstract class CalculationRuleInfo : DataRuleInfo,ICalculationInfo
    {
        
    }
}
