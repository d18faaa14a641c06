/*
 * Declares an integer-keyed set of multilingual strings that can be enumerated as pairs and given
 * another dictionary through Assign.
 */
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 以整数为键的多语言字符串字典
    /// </summary>
    public interface IMultilingualDictionary : IEnumerable<KeyValuePair<int, IMultilingualField>>
    {
        void Assign(IMultilingualDictionary field);
    }
}
