using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    [Serializable]
    public class DictionaryInfo
    {
        public DictionaryInfo()
        {
            StopFlag = false;
            IsSystem = false;
            IsShow = true;
        }
        /// <summary>
        /// 获取或设置DictGlobalCode
        /// </summary>
        public string DictGlobalCode { get; set; }
        /// <summary>
        /// 获取或设置DictAliasCode
        /// </summary>
        public string DictAliasCode { get; set; }
        /// <summary>
        /// 获取或设置ModuleFullCode
        /// </summary>
        public string ModuleFullCode { get; set; }
        /// <summary>
        /// 获取或设置DispOrder
        /// </summary>
        public int DispOrder { get; set; }
        /// <summary>
        /// 获取或设置DomainGuid
        /// </summary>
        public string DomainGuid { get; set; }
        /// <summary>
        /// 获取或设置DictKeyType
        /// </summary>
        public int DictKeyType { get; set; }
        /// <summary>
        /// 获取或设置DictValueType
        /// </summary>
        public int DictValueType { get; set; }
        /// <summary>
        /// 获取或设置IsSystem
        /// </summary>
        public bool IsSystem { get; set; }
        /// <summary>
        /// 字典是否在系统内显示
        /// </summary>
        public bool IsShow { get; set; }
        /// <summary>
        /// 获取或设置StopFlag
        /// </summary>
        public bool StopFlag { get; set; }
        /// <summary>
        /// 获取或设置DictName
        /// </summary>
        public string DictName { get; set; }
        /// <summary>
        /// 获取或设置DictDesc
        /// </summary>
        public string DictDesc { get; set; }
        /// <summary>
        /// 获取或设置DictDefaultName
        /// </summary>
        public string DictDefaultName { get; set; }
        /// <summary>
        /// 获取或设置DictDefaultDesc
        /// </summary>
        public string DictDefaultDesc { get; set; }
        /// <summary>
        /// 获取或设置ID
        /// </summary>
        public long ID { get; set; }

        public List<MultiLangInfo> MultiLangProperties { get; set; }
    }
}
