namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表单明细模板
    /// </summary>
    public interface IBizFormDetailTemplateInfo : IBizFormInfo
    {
    }
}
