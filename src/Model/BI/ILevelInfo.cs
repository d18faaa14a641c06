/*
 * Base contract for every level kind: visibility, auto aggregation, and the warehouse table, key
 * and value column names.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    /// <summary>
    /// 层次信息
    /// </summary>
    public interface ILevelInfo : IMetadataObject
    {
        bool Visible { get; }

        bool IsAutoAggregation { get; set; }


        string DwTable { get; set; }

        string DwKey { get; set; }
        string DwValue { get; set; }
    }
}
