/*
 * Adapts a DefaultMetadataProvider to the read-only storage interface and forwards every lookup to
 * it. The provider starts as null and is created by Reload, so Reload must run before any other
 * read; each later Reload replaces it with a fresh provider.
 */
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;


namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
	/// <summary>
	/// 动态元数据存储.
	/// </summary>
	public class DynamicMetadataStorage: IMetadataStorage
	{
		private IMetadataProvider provider = null;

		#region IMetadataStorage 成员

		/// <summary>
		/// Only stored here; it is not passed on to the provider.
		/// </summary>
		public IMetadataEngine Engine
		{
			get;
			set;
		}

		public void Reload()
		{
			provider = new DefaultMetadataProvider();
		}

		public string[] GetFullNames()
		{
			return provider.GetFullNames();
		}

		public string[] GetFullNames(RootObjectType objectType)
		{
			return provider.GetFullNames(objectType);
		}

		public bool HasObject(string fullName)
		{
            return provider.HasObject(fullName);
		}
        
		public MetadataPair GetObjectPair(string fullName)
		{
            return provider.GetObjectPair(fullName);
		}

		public MetadataStorageInfo GetStorageInfo(string metadataFullName)
		{
            return provider.GetStorageInfo(metadataFullName);
		}

		public MetadataStorageInfo[] StorageInfo
		{
			get
            {
                return provider.StorageInfo;
            }
        }
		#endregion
	}
}
