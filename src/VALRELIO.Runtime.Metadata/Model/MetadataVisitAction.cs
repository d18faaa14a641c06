namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 遍历根元数据对象时对每个对象的操作，置cancel为true时停止遍历
    /// </summary>
    public delegate void MetadataVisitAction(IRootMetadataObject rootObject, ref bool cancel);
}
