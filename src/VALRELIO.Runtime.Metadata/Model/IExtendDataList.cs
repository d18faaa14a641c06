/*
 * Declares a key/value collection of extended data that also raises list notifications as an
 * INotifierList, with values read, written, tested and removed by string key.
 */
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 扩展数据集合（键/值）
    /// </summary>
    public interface IExtendDataList : INotifierList
    {
        void Assign(IExtendDataList list);

        bool ChangeItemKey(IExtendDataItem item, string newKey);

        string GetValue(string key);

        void SetValue(string key, string value);

        bool HasExtendData(string key);

        bool HasExtendData(string key, string value);

        void RemoveByKey(string key);

        /// <summary>
        /// Callers that omit defaultValue get false.
        /// </summary>
        bool GetBoolean(string key, bool defaultValue = false);
    }
}
