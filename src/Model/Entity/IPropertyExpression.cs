namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 表示属性表达式元数据接口，包含保存、获取属性表达式的功能
    /// </summary>
    public interface IPropertyExpression
    {
        /// <summary>
        /// 编译成表达式字符串
        /// </summary>
        /// <returns></returns>
        string CompilePropertyExpression();

        /// <summary>
        /// 编译成表达式字符串
        /// </summary>
        /// <param name="cultureKey"></param>
        /// <returns></returns>
        string CompilePropertyExpression(string cultureKey);

        /// <summary>
        /// 从DataField中进行编译
        /// </summary>
        /// <returns></returns>
        string[] CompileDataFieldExpression();

        /// <summary>
        /// 从DataField中进行编译
        /// <param name="cultureKey"></param>
        /// </summary>
        /// <returns></returns>
        string[] CompileDataFieldExpression(string cultureKey);

        /// <summary>
        /// 用于代码生成的属性列名称
        /// </summary>
        string ColumnName
        {
            get;
        }
    }
}
