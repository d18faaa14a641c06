/*
 * Serves root metadata objects straight from a storage without caching: every GetObject reads
 * storage again, attaches the engine and runs AfterLoad. Name lists and existence checks go
 * directly to the storage. RefreshObject has nothing to drop, and Refresh only reloads the
 * storage. The visit methods walk the storage's names and load each object as they go.
 */
using VALRELIO.Runtime.Common;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Metadata.Engine.Containers;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using System.Diagnostics;

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
	public class DynamicMetadataContainer : AbstractMetadataContainer
	{
		private static readonly IGTPLog _logger = VALRELIOLogManager.GetLogger<DynamicMetadataContainer>();

		private IMetadataStorage _storage;

		public DynamicMetadataContainer(IMetadataStorage storage)
		{
			_storage = storage;
		}

		/// <summary>
		/// Same load steps as the editable container, but the pair is neither cached nor announced,
		/// so each call loads from storage again.
		/// </summary>
		private MetadataPair TryLoadObjectPair(string fullName)
		{
			_logger.WriteTraceLog(LogLevel.Trace, string.Format("从Storage中加载元数据对象[{0}]", fullName));
			MetadataPair pair = null;
			IMetadataStorage storage = Storage;
			if (storage.HasObject(fullName))
			{
				pair = storage.GetObjectPair(fullName);
			}
			if (pair != null)
			{
				pair.SetEngine(Engine);
				pair.AfterLoad();
				
			}

			return pair;
		}

		public override IRootMetadataObject GetObject(string fullName)
		{
			MetadataPair pair = TryLoadObjectPair(fullName);
			if (pair != null)
			{
				return pair.MetadataObject;
			}

			return null;
		}

		protected override IMetadataStorage Storage
		{
			get
			{
				return _storage;
			}
		}

		public override bool HasObject(string fullName)
		{
			return _storage.HasObject(fullName);
		}

		/// <summary>
		/// Empty because this container holds nothing in memory.
		/// </summary>
		public override void RefreshObject(string fullName)
		{
		}

		public override void Refresh()
		{
			_logger.WriteTraceLog(LogLevel.Trace, "已清除DynamicMetadataContainer中所有的元数据对象");
			Storage.Reload();
		}

		public override string[] GetFullNames()
		{
			return Storage.GetFullNames();
		}

		public override string[] GetFullNames(RootObjectType objectType)
		{
			return Storage.GetFullNames(objectType);
		}

		public override void VisitObjects(MetadataVisitAction visitAction)
		{
			bool interruptionFlag = false;
			string[] fullNames = GetFullNames();
			// A null name list ends the walk without calling the visitor.
			if (fullNames == null)
			{
				return;
			}
			foreach (var fullName in fullNames)
			{
				IRootMetadataObject rootObject = GetObject(fullName);
				if (rootObject != null)
				{
					visitAction(rootObject, ref interruptionFlag);
					if (interruptionFlag)
					{
						break;
					}
				}
			}
		}

		public override void VisitObjects(MetadataVisitAction visitAction, RootObjectType objectType)
		{
			bool interruptionFlag = false;
			string[] fullNames = GetFullNames(objectType);
			if (fullNames == null)
			{
				return;
			}
			foreach (var fullName in fullNames)
			{
				IRootMetadataObject rootObject = GetObject(fullName);
				if (rootObject != null)
				{
					visitAction(rootObject, ref interruptionFlag);
					if (interruptionFlag)
					{
						break;
					}
				}
			}
		}
	}
}
