/*
 * Declares the callbacks an object receives when a notifying list adds it or removes it.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 知道自己被加入或移出列表的对象
    /// </summary>
    public interface IListAware
    {
        void OnAdded(INotifierList list);

        void OnRemoved(INotifierList list);
    }
}
