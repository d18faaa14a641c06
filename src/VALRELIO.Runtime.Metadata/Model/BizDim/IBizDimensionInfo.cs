namespace VALRELIO.Runtime.Metadata.Model.BizDim
{
    /// <summary>
    /// 业务维度
    /// </summary>
    public interface IBizDimensionInfo : IRootMetadataObject
    {
    }
}
