/*
 * Defines the lookup service for data dictionaries and the dictionary contract it returns. A
 * dictionary is fetched either by its Guid key or by a domain plus alias key. The returned object
 * offers names, descriptions and keys, root and flat item lists and a key-value map. It also has
 * keyed operations to find, add, modify, add children to and delete items.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Ioc.Dictionary;
using VALRELIO.Runtime.Metadata.Model.DataDict;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;

namespace VALRELIO.Runtime.Ioc
{
    /// <summary>
    /// Two GetDictionary overloads: one takes a single Guid key, the other a domain and alias pair.
    /// </summary>
    public interface IDictionaryService
    {
        //根据全局唯一标识获取数据字典
        IDictionary GetDictionary(string dictGuidKey);
        //根据域和别名获取数据字典
        IDictionary GetDictionary(string dictDomain, string dictAliasKey);
    }

    /// <summary>
    /// Every item operation here addresses items by item key; mutators report success as a bool or
    /// return an IDictionaryDataItem.
    /// </summary>
    public interface IDictionary
    {
        //属性多语言列表
        List<Dictionary.Model.MultiLangInfo> MultiLangProperties { get; }
        //存储名称
        string Name { get; }
        //存储默认名称
        string DefaultName { get; }
        //存储描述
        string Desc { get; }
        //存储默认描述
        string DefaultDesc { get; }
        //全局唯一标识
        string GuidKey { get; }
        //全局Key标识
        string AliasKey { get; }
        //默认初始化Item的Key值
        string IsDefaultItemKey { get; }
        //所有根元素列表
        List<IDictionaryDataItem> RootDataItems { get; }
        //所有数据元素列表
        List<IDictionaryDataItem> AllDataItems { get; }
        //数据项Key,Value集合
        Dictionary<string, string> AllDictItemKeyValue { get; }
        //根据Key查找数据项
        IDictionaryDataItem FindItem(string itemKey);
        //添加数据项
        IDictionaryDataItem AddItem(string itemKey, string itemValue);
        //添加数据项
        IDictionaryDataItem AddItem(string itemKey, string itemValue, string itemDesc);
        //根据Key修改对应的数据项Value
        bool ModifyItem(string itemKey, string itemNewValue);
        //根据Key修改对应的数据项Value
        bool ModifyItem(string itemKey, string itemNewValue, string itemNewDesc);
        // 添加子元素
        IDictionaryDataItem AddChildItem(string parentItemKey, string childItemKey, string childItemValue);
        // 添加子元素
        IDictionaryDataItem AddChildItem(string parentItemKey, string childItemKey, string childItemValue, string childItemDesc);
        //根据Key删除数据项
        bool DeleteItem(string itemKey);
    }
}
