namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    ///维度 
    /// </summary>
    public interface IDimInfo : IRootMetadataObject
    {
        //类型
        DimType DimType { get; set; }
        /// <summary>
        /// 层级集合
        /// </summary>
        MetadataList<ILevelInfo> LevelInfos { get; }
        /// <summary>
        /// 层次结构集合
        /// </summary>
        MetadataList<IHieInfo> HieInfos { get; }
    }
}
