namespace VALRELIO.Runtime.Metadata.Model.UI.TreeGridView
{
    /// <summary>
    /// 树形表格视图
    /// </summary>
    public interface ITreeGridViewInfo : IGridViewInfo
    {
    }
}
