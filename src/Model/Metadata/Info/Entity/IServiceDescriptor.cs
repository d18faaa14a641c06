using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Event;

namespace VALRELIO.Runtime.Metadata.Model
{
	/// <summary>
	/// 表示持有服务描述的元数据接口
	/// </summary>
	public interface IServiceDescriptor
	{
        /// <summary>
        /// 该实体提供的服务列表。标记为“virtual”（虚拟）服务时，该实体不能被当成实体来处理
        /// </summary>
        MetadataList<IOperationInfo> Operations
		{
			get;
		}

        /// <summary>
        /// 该实体提供的事件列表
        /// </summary>
        MetadataList<IEventInfo> Events
		{
			get;
		}

        /// <summary>
        /// 获取该实体所有的操作集合
        /// </summary>
        /// <returns></returns>
        IOperationInfo[] GetAllOperations();

        /// <summary>
        /// 获取该实体所有的事件集合
        /// </summary>
        /// <returns></returns>
        IEventInfo[] GetAllEvents();
	}
}
