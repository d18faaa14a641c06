namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表单的自定义页面
    /// </summary>
    public interface IBizCustomPageInfo : IBizPageBaseInfo
    {
    }
}
