using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;


namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
	/// <summary>
	/// 可编辑元数据存储的抽象基类.
	/// </summary>
	/// <remarks>
	/// 声明添加、移除和保存方法,由子类实现.
	/// </remarks>
	public abstract class AbstractEditableMetadataStorage: AbstractMetadataStorage, IEditableMetadataStorage
	{
		#region IEditableMetadataStorage 成员

		/// <summary>
		/// 添加一个元数据对象
		/// </summary>
		/// <param name="rootObject"></param>
		public abstract void AddObject(IRootMetadataObject rootObject);

		/// <summary>
		/// 移除指定全名的元数据对象.
		/// </summary>
		/// <param name="fullName"></param>
		public abstract void RemoveObject(string fullName);

		/// <summary>
		/// 保存元数据对象.
		/// </summary>
		/// <param name="rootObject"></param>
		/// <returns></returns>
		public abstract MetadataStorageInfo SaveObject(IRootMetadataObject rootObject);

		#endregion
	}
}
