/*
 * Describes one data dictionary item that can sit in a tree. It holds its key, its current and
 * default value and description, a Guid and parent Guid, its level, a child flag and a child list,
 * per-language properties and five extension strings. It also offers mutators: AddChildItem
 * returns an item, and Modify returns a bool.
 */
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc
{
    //数据字典项接口
    public interface IDictionaryDataItem
    {
        // 多语言列表
        List<Dictionary.Model.MultiLangInfo> MultiLangProperties { get; }
        // 对象Guid 唯一标识
        string ItemGuid { get; }
        // 数据字典Key
        string ItemKey { get; }
        // 项目的Value值
        string ItemValue { get; }
        // 项目的默认值
        string DefaultItemValue { get; }
        // 父项目Guid
        string ParentItemGuid { get; }
        // 项目描述
        string ItemDesc { get; }
        //默认描述
        string DefaultItemDesc { get; }
        //用于在树形结构下显示时，数据项所处的层级
        int ItemLevel { get; }
        //是否存在子节点
        bool HasChild { get; }
        // 扩展属性
        string Extend_0 { get; }
        string Extend_1 { get; }
        string Extend_2 { get; }
        string Extend_3 { get; }
        string Extend_4 { get; }
        // 添加子元素 obsolete
        IDictionaryDataItem AddChildItem(string childItemKey, string childItemValue);
        // 添加子元素 obsolete
        IDictionaryDataItem AddChildItem(string childItemKey, string childItemValue, string childItemDesc);
        //修改本项目
        bool Modify(string itemNewValue);
        //修改本项目
        bool Modify(string itemNewValue, string itemNewDesc);
        // 子元素,用于树形结构遍历所有子元素
        List<IDictionaryDataItem> ChildDataItems { get; }
    }
}
