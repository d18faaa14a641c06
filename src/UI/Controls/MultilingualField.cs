using System;
using System.Collections.Generic;
using System.Globalization;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model {
  /// <summary>
  /// 用于存储多语言字符串的容器
  /// </summary>
  [Serializable]
  public class MultilingualField : DictionaryWrapper<CultureInfo, string>, IMultilingualField, IEnumerable<KeyValuePair<CultureInfo, string>>, System.Collections.IEnumerable, ICloneable, IComparable {

    /// <summary>
    /// 初始化对象实例
    /// </summary>
    public MultilingualField() {
      CultureInfo[] cultures = SystemInfo.Instance.SupportedCultures;
      CurrentCulture = CurrentCulture ?? SystemInfo.Instance.DefaultCulture;

      foreach (CultureInfo culture in cultures) {
        this.SetValue(culture, string.Empty);
      }
    }

    internal MultilingualField(IOwnerAware owner, string memberName) {
      this.owner = owner;
      this.MemberName = memberName;
    }

    /// <summary>
    /// 返回此多语言字段当前字符串的字符串表示
    /// </summary>
    /// <returns>
    /// 一个字符串，它表示当前文化的字符串（如果存在的话）。 当前文化使用 <see cref="CurrentCulture" />; 如果<see cref="CurrentCulture" /> 为空则使用
    /// <see cref="CultureInfo.CurrentCulture" />。
    /// </returns>
    public override String ToString() {
      if (MultilingualField.CurrentCulture != null) {
        return this.GetValue(MultilingualField.CurrentCulture) ?? string.Empty;
      }
      return this.GetValue(CultureInfo.CurrentCulture) ?? string.Empty;
    }

    /// <summary>
    /// 获取指定文化的字符串，如果不存在，将返回 null
    /// </summary>
    /// <param name="culture">指定的文化。从<see cref="SystemInfo.SupportedCultures"/>里取一个。</param>
    public override String GetValue(CultureInfo culture) {
      if (culture == null) {
        throw new ArgumentOutOfRangeException("key");
      }
      return base.GetValue(culture);
    }

    /// <summary>
    /// 从其他<see cref="MultilingualField" />复制数据到此对象
    /// </summary>
    /// <param name="field">被复制过来的<see cref="MultilingualField" />对象如果为null，此操作无效</param>
    public void Assign(MultilingualField field) {
      if (field != null) {
        base.Assign(field);
      }
    }

    /// <summary>
    /// 从其他<see cref="IMultilingualField" />复制数据到此对象
    /// </summary>
    /// <param name="field">被复制过来的<see cref="IMultilingualField" />对象</param>
    public void Assign(IMultilingualField field) {
      base.Assign(field as MultilingualField);
    }

    void IMultilingualField.Assign(IMultilingualField field) {
      this.Assign((MultilingualField)field);
    }

    /// <summary>
    /// 设置与指定文化的一个字符串函数
    /// </summary>
    /// <param name="culture">指定文化的<see cref="CultureInfo" />从<see cref="SystemInfo.SupportedCultures" />里取一个</param>
    /// <param name="value">字符串设置</param>
    public override void SetValue(CultureInfo culture, String value) {
      if (culture == null) {
        throw new ArgumentOutOfRangeException("key");
      }
      base.SetValue(culture, value);
    }

    /// <summary>
    /// 移除与指定文化关联的字符串
    /// </summary>
    /// <param name="culture">指定的关联<see cref="MultilingualField" />如果为null，此操作无效</param>
    public override void Remove(CultureInfo culture) {
      if (culture == null) {
        return;
      }
      base.Remove(culture);
    }

    /// <summary>
    /// 克隆自己，深拷贝
    /// </summary>
    /// <returns>复制的<see cref="MultilingualField" />对象</returns>
    protected override object Clone() {
      MultilingualField multilingualField = new MultilingualField();
      multilingualField.Assign(this);
      return multilingualField;
    }

    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CultureInfo, String>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<CultureInfo, String>>.GetEnumerator() {
      return this.Values.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.Values.GetEnumerator();
    }

    /// <summary>
    /// 比较
    /// </summary>
    /// <param name="obj">被比较的另外一个<see cref="MultilingualField" />对象</param>
    /// <returns>CompareTo结果</returns>
    public int CompareTo(object obj) {
      if (obj == null) {
        return 1;
      }
      return this.ToString().CompareTo(obj.ToString());
    }
    #region Static Property
    /// <summary>
    /// 当前的<see cref="MultilingualField" />文化,从<see cref="SystemInfo.SupportedCultures" />里取一个
    /// </summary>
    public static CultureInfo CurrentCulture {
      get;
      set;
    }

    #endregion
  }
}
