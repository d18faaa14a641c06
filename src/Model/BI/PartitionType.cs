/*
 * How group data is partitioned: not at all, or by day, week or month.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum PartitionType
    {
        None,
        Day,
        Week,
        Month
    }
}
