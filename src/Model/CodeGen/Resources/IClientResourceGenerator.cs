using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Model.Resource;

namespace VALRELIO.Runtime.Metadata.CodeGen.Resources
{
    /* 用于生成微应用运行时所需的客户端JS资源，以'页面'元数据为参照资源生成。*/

    /// <summary>
    /// 客户端资源代码生成器
    /// </summary>
    public interface IClientResourceGenerator
    {
        /// <summary>
        /// 获取生成的文件
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        string[] GetGeneratedFiles(IResourceInfo resource, string dir);

        /// <summary>
        /// 生成指定资源
        /// </summary>
        /// <param name="resource">资源元数据对象</param>
        /// <param name="path">设计时微应用的根目录</param>
        /// <returns>生成文件信息</returns>
        string[] Generate(IResourceInfo resource, string path);

        /// <summary>
        /// 生成客户端缓存的资源清单
        /// </summary>
        /// <param name="resources">资源元数据列表对象</param>
        /// <param name="path">设计时微应用的根目录</param>
        void Generate(IEnumerable<IResourceInfo> resources, string path);
    }
}
