using System;
using VALRELIO.Runtime.Metadata.Model.Service;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
	public interface IServiceCodeGenerator
	{
        /// <summary>
        /// 获取生成的文件
        /// </summary>
        /// <param name="service"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        string[] GetGeneratedFiles(IServiceInfo service, string dir);
		/// <summary>
		/// 根据服务元数据生成代码
		/// </summary>
		/// <param name="service"></param>
		/// <param name="dir">生成根目录</param>
        /// <param name="overrideCallBack">是否覆盖已存在的文件回调，返回true则覆盖文件，此回调若不传递，表示覆盖已存在的文件</param>
        /// <returns>返回服务代码文件路径</returns>
        string[] Generate(IServiceInfo service, string dir, Func<string,bool> overrideCallBack=null);
	}
}
