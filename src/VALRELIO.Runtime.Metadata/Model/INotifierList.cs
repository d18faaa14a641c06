using System.Collections;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 发送变化通知的元数据列表
    /// </summary>
    public interface INotifierList : IOwnerAware, IList
    {
    }
}
