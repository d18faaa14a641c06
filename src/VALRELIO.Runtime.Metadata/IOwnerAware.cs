namespace VALRELIO.Runtime.Metadata
{
    /// <summary>
    /// 元数据对象所属关系的标记接口：对象知道其所属对象及其在所属对象中的成员名
    /// </summary>
    public interface IOwnerAware
    {
        /// <summary>
        /// 所属对象
        /// </summary>
        IOwnerAware Owner { get; set; }

        /// <summary>
        /// 在所属对象中的成员名
        /// </summary>
        string MemberName { get; set; }

        /// <summary>
        /// 从根对象到当前对象的路径，根对象为"/"
        /// </summary>
        string ObjectPath { get; }
    }
}
