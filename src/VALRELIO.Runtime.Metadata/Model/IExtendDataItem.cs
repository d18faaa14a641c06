/*
 * Declares a single extended-data entry: a string key, a string value and a flag marking whether
 * it is inherited.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 扩展数据项
    /// </summary>
    public interface IExtendDataItem
    {
        string Key { get; set; }

        string Value { get; set; }

        bool IsInherited { get; set; }
    }
}
