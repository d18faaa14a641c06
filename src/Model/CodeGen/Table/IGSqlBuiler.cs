namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    /// <summary>
    /// 数据库实体Sql生成器接口
    /// </summary>
    public interface IGSqlBuiler
    {
        /// <summary>
        /// 生成创建字段
        /// </summary>
        /// <returns></returns>
        string CreateColumn();
        /// <summary>
        /// 生成创建外键
        /// </summary>
        /// <returns></returns>
        string CreateFK();
        /// <summary>
        /// 生成创建索引
        /// </summary>
        /// <returns></returns>
        string CreateIndex();
        /// <summary>
        /// 生成创建主键
        /// </summary>
        /// <returns></returns>
        string CreatePK();
        /// <summary>
        /// 删除表
        /// </summary>
        /// <returns></returns>
        string DropTable();
        /// <summary>
        /// 删除外键
        /// </summary>
        /// <returns></returns>
        string DropFK();
    }
}
