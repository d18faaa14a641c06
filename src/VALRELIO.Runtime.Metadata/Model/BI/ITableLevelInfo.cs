namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 以数据表为来源的维度级别
    /// </summary>
    public interface ITableLevelInfo : ILevelInfo, IDimTableDataSource
    {
    }
}
