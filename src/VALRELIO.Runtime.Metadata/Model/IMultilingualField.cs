/*
 * Declares a string holding one value per culture, enumerable as culture/value pairs; SetValue and
 * GetValue address a value by its CultureInfo, and Assign takes another field.
 */
using System.Collections.Generic;
using System.Globalization;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 多语言字符串
    /// </summary>
    public interface IMultilingualField : IEnumerable<KeyValuePair<CultureInfo, string>>
    {
        void Assign(IMultilingualField field);

        void SetValue(CultureInfo culture, string value);

        string GetValue(CultureInfo culture);
    }
}
