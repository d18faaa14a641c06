namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 元数据对象的筛选条件
    /// </summary>
    public delegate bool MetadataPredicate<T>(T item);
}
