using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc.Dictionary.DTO
{
    [Serializable]
    public class StudioDataItem
    {
        /// <summary>
        /// 字典项目GUID
        /// </summary>
        public string DictItemGuid { get; set; }

        /// <summary>
        /// 字典项的Key
        /// </summary>
        public string ItemKey { get; set; }

        /// <summary>
        /// 项目所属字典的信息
        /// </summary>
        public bool IsSystem
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 是否冻结？
        /// </summary>
        public bool StopFlag
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 拥有的子项目
        /// </summary>
        public List<StudioDataItem> AllRootSubDataItem { get; set; }
        /// <summary>
        /// 项目的树形编码
        /// </summary>
        public string TreePath { get; set; }

	    public int Level { get; set; }

        public List<Model.MultiLangInfo> MultiLangProperties { get; set; }
    }

    [Serializable]
    public class StudioDictionary
    {
        /// <summary>
        /// 字典的GUID编码
        /// </summary>
        public string DictGuidKey { get; set; }
        /// <summary>
        /// 字典的别名
        /// </summary>
        public string DictAliaskey { get; set; }

        /// <summary>
        /// 列表为全局领域GUIDKey
        /// </summary>
        public string CatgGuid { get; set; }

        /// <summary>
        /// 领域名称
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// 字典关键字的类型,true：数字型；false：字符型
        /// </summary>
        public int DictKeyType { get; set; }

        /// <summary>
        /// 字典内容的类型，true:字符；fase：其他类型
        /// </summary>
        public int DictValueType { get; set; }

        /// <summary>
        /// 是否系统内建对象：true:系统的；false:用户自己的
        /// </summary>
        public bool IsSystem
        {
            get { return false; }
            set { }
        }
        /// <summary>
        /// 是否前台可见
        /// </summary>
        public bool IsShow
        {
            get { return true; }
            set { }
        }
        /// <summary>
        /// 本字典及字典项是否冻结的，true：冻结的，不能操作
        /// </summary>
        public bool StopFlag
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 所有的子数据字典项
        /// </summary>
        public List<StudioDataItem> AllRootDataItem { get; set; }

        public List<Model.MultiLangInfo> MultiLangProperties { get; set; }
    }
}
