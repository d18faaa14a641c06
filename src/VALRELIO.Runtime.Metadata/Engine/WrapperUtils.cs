/*
 * Factory methods that wrap a read-only container or storage in the matching editable wrapper
 * type.
 */
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Engine.Storages;

namespace VALRELIO.Runtime.Metadata.Engine
{
	/// <summary>
	/// 元数据的包装器工具类.
	/// </summary>
	public static class WrapperUtils
	{
		/// <summary>
		/// 构造一个可编辑的容器.
		/// </summary>
		/// <returns></returns>
		public static IEditableMetadataContainer EditableContainer(IMetadataContainer container)
		{
			return new EditableMetadataContainerWrapper(container);
		}

		/// <summary>
		/// 构造一个可编辑的存储.
		/// </summary>
		/// <param name="storage"></param>
		/// <returns></returns>
		public static IEditableMetadataStorage EditableStorage(IMetadataStorage storage)
		{
			// The storage wrapper forwards reads and rejects every edit with
			// NotSupportedException.
			return new EditableMetadataStorageWrapper(storage);
		}
	}
}
