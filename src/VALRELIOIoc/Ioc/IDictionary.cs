/*
 * Declares multilingual and tree-shaped views over data dictionaries. Items get a per-language
 * value and description, and a dictionary gets a per-language name and description. A category
 * tree node carries an ID, a parent ID, a full code, a name and its child dictionaries.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Ioc.Dictionary.Model;
using VALRELIO.Runtime.Ioc.Dictionary;

namespace VALRELIO.Runtime.Ioc.Dictionary
{
    //该接口用来封装数据字典项的其它语言属性
    //用于数据字典项的名称及描述的多语言

    public interface IDictItemMultiLang
    {
        String LangName { get; set; }
        String ItemValue { get; set; }
        String ItemDesc { get; set; }
    }
    /// <summary>
    /// 这个从字典表的新添加的字段属性中读取的多语言支持
    /// </summary>
    public interface IDictMultiLang
    {
        String LangName { get; set; }
        string Name { get; set; }
        string Desc { get; set; }

    }
    //数据字典树形类别结构
    public interface IDictionaryModuleTree
    {
        //类别ID
        long ID { get; }
        //类别PID
        long PID { get; }
        //类别全名
        string ModuleTreeFullCode { get; }
        //类别Name
        string ModuleTreeName { get; }
        //包含子元素
        List<IDictionary> GetSubDictionaries { get; }

    }
}

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    /// <summary>
    /// Value kinds of a dictionary; members start at 1, so a zero value matches no member.
    /// </summary>
    public enum DictValueType
    {
        NumberType = 1,
        StringType = 2,
        DateTimeType = 3
    }
}
