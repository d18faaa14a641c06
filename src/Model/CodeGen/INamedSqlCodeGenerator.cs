using System;
using VALRELIO.Runtime.Metadata.Model.NamedSql;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
    /// <summary>
    /// 表示NamedSql元数据的代码生成器接口
    /// </summary>
    public interface INamedSqlCodeGenerator
    {
        /// <summary>
        /// 获取生成的代码文件
        /// </summary>
        /// <param name="namedsql"></param>
        /// <param name="dir">代码存放根目录</param>
        /// <returns>返回生成的文件路径</returns>
        string[] GetGeneratedFiles(INamedSqlInfo namedsql, string dir);



        /// <summary>
        /// 根据NamedSql元数据生成NamedSql代码
        /// </summary>
        /// <param name="namedSqlInfo"></param>
        /// <param name="dir">代码存放根目录</param>
        /// <param name="overrideCallBack">
        /// 是否覆盖已存在的文件回调，返回true则覆盖文件，此回调若不传递，表示覆盖已存在的文件</param>
        /// <returns>
        /// 返回生成的文件路径
        /// </returns>
        string[] Generate(INamedSqlInfo namedSqlInfo, string dir, Func<string, bool> overrideCallBack = null);


        /// <summary>
        /// 生成NamedSql的Xml配置内容
        /// </summary>
        /// <param name="namedSqlInfo"></param>
        /// <param name="callBack">生成xml配置的回调，第一个参数表示文件名，第二个参数表示
        /// 对应的Xml配置内容 </param>
        void GenerateNamedSqlXml(INamedSqlInfo namedSqlInfo, Action<string, System.IO.Stream> callBack);
    }
}
