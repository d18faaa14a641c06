/*
 * Lets a read-only metadata storage stand where an editable storage is expected. Reload and every
 * read call are forwarded to the wrapped storage, and Engine reads and writes the wrapped
 * storage's engine. AddObject, RemoveObject and SaveObject always throw NotSupportedException.
 */
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Engine.Storages
{
	/// <summary>
	/// EditableMetadataStorage的包装器.
	/// </summary>
	/// <remarks>
	/// 该类在只读存储之上架设一层,读取方法委托给原存储,编辑方法均抛出NotSupportedException;
	/// 是IEditableMetadata对基类(只读IMetadata对应物)的一层封装,其优点是避免了对象间接强制转型的不安全性.
	/// </remarks>
	public class EditableMetadataStorageWrapper : IEditableMetadataStorage
	{
		private IMetadataStorage _storage;
		
		/// <summary>
		/// Internal, so code outside the assembly obtains instances through
		/// WrapperUtils.EditableStorage.
		/// </summary>
		internal EditableMetadataStorageWrapper(IMetadataStorage storage)
		{
			_storage = storage;
		}

		#region IMetadataStorage 成员

		public void Reload()
		{
			_storage.Reload();
		}

		public string[] GetFullNames()
		{
			return _storage.GetFullNames();
		}

		public string[] GetFullNames(RootObjectType objectType)
		{
			return _storage.GetFullNames(objectType);
		}

		public bool HasObject(string fullName)
		{
			return _storage.HasObject(fullName);
		}

		public MetadataPair GetObjectPair(string fullName)
		{
			return _storage.GetObjectPair(fullName);
		}

		public MetadataStorageInfo GetStorageInfo(string metadataFullName)
		{
			return _storage.GetStorageInfo(metadataFullName);
		}

		public MetadataStorageInfo[] StorageInfo
		{
			get { return _storage.StorageInfo; }
		}

		#endregion

		#region IMetadataEngineAware 成员

		public IMetadataEngine Engine
		{
			// The wrapped storage must implement IMetadataEngineAware; otherwise the as cast
			// yields null and both accessors throw NullReferenceException.
			get { return (_storage as IMetadataEngineAware).Engine; }
			set { (_storage as IMetadataEngineAware).Engine = value; }
		}

		#endregion

		#region IEditableMetadataObject 成员

		public void AddObject(IRootMetadataObject rootObject)
		{
			throw new System.NotSupportedException();
		}

		public void RemoveObject(string fullName)
		{
			throw new System.NotSupportedException();
		}

		public MetadataStorageInfo SaveObject(IRootMetadataObject rootObject)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
