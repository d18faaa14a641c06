using System;

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    [Serializable]
    public class DictItemInfo
    {
        /// <summary>
        /// 获取或设置DictItemGlobalCode
        /// </summary>
        public string DictItemGlobalCode { get; set; }
        /// <summary>
        /// 获取或设置DispOrder
        /// </summary>
        public int DispOrder { get; set; }
        /// <summary>
        /// 获取或设置DictGlobalCode
        /// </summary>
        public string DictGlobalCode { get; set; }

	    /// <summary>
	    /// 获取或设置DictItemInnerCode
	    /// </summary>
	    public string DictItemInnerCode { get; set; }

        /// <summary>
        /// 获取或设置ItemKey
        /// </summary>
        public string ItemKey { get; set; }
        /// <summary>
        /// 获取或设置DefaultItemVaue
        /// </summary>
        public string DefaultItemValue { get; set; }
        /// <summary>
        /// 获取或设置ItemVaue
        /// </summary>
        public string ItemValue { get; set; }
        /// <summary>
        /// 获取或设置ItemDesc
        /// </summary>
        public string ItemDesc { get; set; }
        /// <summary>
        /// 获取或设置DefaultItemDesc
        /// </summary>
        public string DefaultItemDesc { get; set; }
        /// <summary>
        /// 获取或设置IsSystem
        /// </summary>
        public bool IsSystem { get; set; }
        /// <summary>
        /// 获取或设置StopFlag
        /// </summary>
        public bool StopFlag { get; set; }
        /// <summary>
        /// 获取或设置ParentDictItemGlobalCode
        /// </summary>
        public string ParentDictItemGlobalCode { get; set; }
        /// <summary>
        /// 获取或设置TreeLevel
        /// </summary>
        public int TreeLevel { get; set; }
        /// <summary>
        /// 获取或设置TreePath
        /// </summary>
        public string TreePath { get; set; }
        /// <summary>
        /// 获取或设置是否默认值
        /// </summary>
        public bool IsDefaultItem { get; set; }

        public string Extend_0 { get; set; }
        public string Extend_1 { get; set; }
        public string Extend_2 { get; set; }
        public string Extend_3 { get; set; }
        public string Extend_4 { get; set; }

        public bool IsLeaf { get; set; }

        public long ID { get; set; }
    }
}
