/*
 * Filter whose Match accepts every value; its shared Instance can be used wherever a filter must
 * be supplied.
 */
namespace VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl
{
    /// <summary>
    /// 一个空过滤器,用于简化程序逻辑.
    /// 该过滤器的Match方法总是返回true.
    /// </summary>
    public class NullFilter : IMetadtaFilter
    {
        public bool Match(object value)
        {
            return true;
        }

        public static readonly NullFilter Instance = new NullFilter();
    }
}
