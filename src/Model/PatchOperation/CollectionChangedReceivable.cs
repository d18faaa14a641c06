/*
 * An internal callback with one parameterless OnChanged method for receivers of collection
 * changes.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 定义了集合的步骤构建需要的回调方法
    /// </summary>
    internal interface ICollectionChangedReceivable
    {
        void OnChanged();
    }
}
