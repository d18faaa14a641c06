namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 业务表单模板
    /// </summary>
    public interface IBizFormTemplateInfo : IBizFormInfo
    {
    }
}
