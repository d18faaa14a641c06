using System;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
	/// <summary>
	/// 表示实体的代码生成器（Poco类、实体服务类、扩展点抽象类，扩展点实现类）。
	/// </summary>
    /// <param name="entity">要生成代码的实体元数据</param>
    /// <param name="dir">生成代码的根目录,默认需要在根目录下创建实体的包</param>
    /// <param name="overrideCallBack">是否覆盖已存在的文件回调，返回true则覆盖文件，此回调若不传递，表示覆盖已存在的文件,扩展文件除外</param>
	/// <returns>返回生成的文件路径</returns>
	public interface IEntityCodeGenerator
	{
        /// <summary>
        /// 获取生成的实体代码文件
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        string[] GetGeneratedEntityFiles(IEntityInfo entity, string dir);
        /// <summary>
        /// 获取生成的Service代码文件
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        string[] GetGeneratedServiceFiles(IEntityInfo entity, string dir);
		/// <summary>
		/// 生成实体代码
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="dir"></param>
		/// <returns></returns>
		string[] GenerateEntity(IEntityInfo entity, string dir,Func<string,bool> overrideCallBack=null);
        /// <summary>
        /// 生成Service代码
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
		string[] GenerateService(IEntityInfo entity, string dir,Func<string,bool> overrideCallBack=null);
	}
}
