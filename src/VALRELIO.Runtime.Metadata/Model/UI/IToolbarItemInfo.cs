namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 工具栏项
    /// </summary>
    public interface IToolbarItemInfo : IBaseComponent, IOrderComponent
    {
    }
}
