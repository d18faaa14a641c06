using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Model.Table;

namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    /// <summary>
    /// 表脚本生成
    /// </summary>
    public interface IGSqlCodeGenerator
    {
        /// <summary>
        /// 生成单个表
        /// </summary>
        /// <param name="table"></param>
        /// <param name="filePath">生成文件路径</param>
        /// <param name="flag">生成标记</param>
        void Generate(IDataTableInfo table,string filePath,GenerateGSqlFlag flag);
        /// <summary>
        /// 生成多个表
        /// </summary>
        /// <param name="tables"></param>
        /// <param name="filePath">生成文件路径</param>
        /// <param name="flag">生成标记</param>
        void Generate(IEnumerable<IDataTableInfo> tables, string filePath, GenerateGSqlFlag flag);
        /// <summary>
        /// 生成单个表
        /// </summary>
        /// <param name="table"></param>
        /// <param name="flag">生成标记</param>
        /// <returns></returns>
        string Generate(IDataTableInfo table, GenerateGSqlFlag flag);
        /// <summary>
        /// 生成多个表
        /// </summary>
        /// <param name="tables"></param>
        /// <param name="flag">生成标记</param>
        /// <returns></returns>
        string Generate(IEnumerable<IDataTableInfo> tables, GenerateGSqlFlag flag);
    }
}
