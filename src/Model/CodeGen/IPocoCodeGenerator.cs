using System;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
	public interface IPocoCodeGenerator
	{
        /// <summary>
        /// 获取生成的文件路径
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dir">生成根目录,代码生成在该目录，不包括包名</param>
        /// <returns></returns>
        string[] GetGeneratedFiles(IEntityInfo entity, string dir);
		/// <summary>
		/// 根据元数据生成Poco类代码
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="dir">生成根目录,代码生成在该目录，不包括包名</param>
        /// <param name="overrideCallBack">
        /// 是否覆盖已存在的文件回调，返回true则覆盖文件，此回调若不传递，表示覆盖已存在的文件</param>
		/// <returns>返回实体Poco类文件路径</returns>
		string[] Generate(IEntityInfo entity,string dir,Func<string,bool> overrideCallBack=null);
	}
}
