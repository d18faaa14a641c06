using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    public class BizModuleTreeInfo
    {
        public int ID { get; set; }

        /// <summary>
        /// 获取或设置PID
        /// </summary>
        public int PID { get; set; }
        /// <summary>
        /// 获取或设置Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 获取或设置Code
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 获取或设置FullName
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// 获取或设置FullCode
        /// </summary>
        public string FullCode { get; set; }
        /// <summary>
        /// 获取或设置TreeLevel
        /// </summary>
        public int TreeLevel { get; set; }
        /// <summary>
        /// 获取或设置IsLeaf
        /// </summary>
        public bool IsLeaf { get; set; }

        public List<DictionaryInfo> GetSubDictionaries { get; set; }
    }
}
