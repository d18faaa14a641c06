using System;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.CodeGen
{
	/// <summary>
	/// 表示页面代码生成器接口
	/// </summary>
	public interface IPageCodeGenerator
	{
        /// <summary>
        /// 获取生成的代码文件
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="targetDir">代码存放根目录</param>
        /// <returns>返回生成的文件路径</returns>
        string[] GetGeneratedServiceFiles(IPageInfo pageInfo, string targetDir);

        /// <summary>
        /// 获取生成的Web代码文件
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="targetDir">代码存放根目录</param>
        /// <param name="isSeperate">true表示JS代码生成到单独的文件，否则生成到页面</param>
        /// <returns>返回生成的文件路径</returns>
        string[] GetGeneratedClientFiles(IPageInfo pageInfo, string targetDir, bool isSeperate);

        /// <summary>
        /// 生成页面控制器
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="dir">指定应用的根目录，controller目录自动生成到应用的根目录下的controller目录中</param>
        /// <returns>返回生成的文件路径</returns>
        string[] GenerateController(IPageInfo pageInfo,string dir);


        /// <summary>
        /// 生成UI代码
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="targetDir">页面目录根路径</param>
        /// <param name="isSeperate">true表示JS代码生成到单独的文件，否则生成到页面</param>
        /// <param name="removeInvalidNode">如果下拉框未连接DataSource，则可以设置要去除的节点名称</param>
        /// <returns></returns>
        string[] GenerateWebResource(IPageInfo pageInfo, string targetDir, bool isSeperate, Action<string[]> removeInvalidNode);
    }
}
