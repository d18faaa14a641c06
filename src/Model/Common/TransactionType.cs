/*
 * Transaction propagation kinds, each pinned to an explicit value from Required = 0 to Nested = 6.
 */
namespace VALRELIO.Runtime.Metadata.Common
{
    /// <summary>
    /// Spring 事务类型
    /// </summary>
    public enum TransactionType
    {
        Required = 0,
        Supports = 1,
        RequiredNew = 2,
        Mandatory = 3,
        NotSupported = 4,
        Never = 5,
        Nested = 6
    }
}
