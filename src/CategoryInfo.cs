/*
 * Plain data holder for a category: a long ID, a name, a parent PID, a full code and a list of
 * DictionaryInfo objects that callers fill in.
 */
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    public class CategoryInfo
    {
        public long ID { get; set; }

        /// <summary>
        /// 获取或设置CatgName
        /// </summary>
        public string CatgName { get; set; }
        /// <summary>
        /// 获取或设置PID
        /// </summary>
        public long PID { get; set; }
        /// <summary>
        /// 获取或设置FullCode
        /// </summary>
        public string FullCode { get; set; }

        public List<DictionaryInfo> GetSubDictionaries { get; set; }
    }
}
