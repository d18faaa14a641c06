namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 授权数据对象的映射控制
    /// </summary>
    public interface IMappingControlInfo : IMetadataObject
    {
    }
}
