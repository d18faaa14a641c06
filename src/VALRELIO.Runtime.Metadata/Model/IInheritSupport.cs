namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 支持继承的元数据（从父页面或子系统继承而来）
    /// </summary>
    public interface IInheritSupport
    {
        /// <summary>
        /// 是否为继承而来的元数据
        /// </summary>
        bool IsInherited { get; set; }
    }
}
