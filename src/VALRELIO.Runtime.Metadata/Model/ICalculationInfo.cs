namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 计算规则（属性值由计算得出）的标记接口
    /// </summary>
    public interface ICalculationInfo
    {
    }
}
