namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 全局性常量
    /// </summary>
    public static class GlobalConstant
    {
        /// <summary>
        /// 用于多列表达式的分隔符
        /// </summary>
        public const string Splitter = ",";

        /// <summary>
        /// 字典引用字段的辅助字段名称后缀
        /// </summary>
        public const string DataDictKeySuffix = "_K";

        /// <summary>
        /// 列名称的命名规范使用的后缀
        /// </summary>
        public const string ColumnNameSuffix = "_";


        /// <summary>
        /// 父子级树型结构类别列
        /// </summary>
        public const string CategoryColumn = "F_ENTITY_TYPE";

        /// <summary>
        /// GUID列
        /// </summary>
        public const string GUIDColumn = "F_GUID";
    }
}
