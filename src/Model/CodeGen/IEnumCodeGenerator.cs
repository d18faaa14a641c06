using System;
using VALRELIO.Runtime.Metadata.Model.Enums;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
    /// <summary>
    /// 表示Enum元数据的代码生成器接口
    /// </summary>
    public interface IEnumCodeGenerator
    {
        /// <summary>
        /// 获取生成的代码文件
        /// </summary>
        /// <param name="enumInfo"></param>
        /// <param name="dir">代码存放根目录</param>
        /// <returns>返回生成的文件路径</returns>
        string[] GetGeneratedFiles(IEnumInfo enumInfo, string dir);



        /// <summary>
        /// 根据Enum元数据生成Enum代码
        /// </summary>
        /// <param name="enumInfo"></param>
        /// <param name="dir">代码存放根目录</param>
        /// <param name="overrideCallBack">
        /// 是否覆盖已存在的文件回调，返回true则覆盖文件，此回调若不传递，表示覆盖已存在的文件</param>
        /// <returns>
        /// 返回生成的文件路径
        /// </returns>
        string[] Generate(IEnumInfo enumInfo,string dir,Func<string,bool> overrideCallBack=null);

    }
}
