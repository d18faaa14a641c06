/*
 * Remote data dictionary calls, each addressed by host and port. They list category trees, fetch
 * one dictionary by key, or publish a dictionary and report success as a bool.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Ioc.Dictionary;
using VALRELIO.Runtime.Metadata.Model.DataDict;

namespace VALRELIO.Runtime.Ioc
{
    #region RemoteDictionaryService手动封装的远程数据字典Service接口

    public interface IRemoteDictionaryService
    {
        //获取远程的树形结构
        List<IDictionaryModuleTree> GetAllCategory(string host, string port);
        //获取指定数据字典
        IDictionary GetDataDict(string host, string port, string key);
        //向远程发布一个字典
        bool PublishDataDict(string host, string port, IDataDictInfo data);

    }
    #endregion
}
