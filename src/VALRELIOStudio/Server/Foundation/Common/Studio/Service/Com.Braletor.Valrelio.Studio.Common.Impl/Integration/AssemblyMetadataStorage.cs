/*
 * Serves metadata read-only from XML resources embedded in assemblies. The constructor records the
 * assembly paths and calls Reload, which loads each assembly and indexes each qualifying manifest
 * resource by its metadata full name. The listing and lookup members only read that index.
 * InnerGetObjectPair reopens the indexed resource stream on demand and hands it to the shared
 * serializer, so nothing is deserialized until an object is requested.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Storages;
using VALRELIO.Runtime.Metadata.Model;
using System;
using System.Reflection;

namespace VALRELIO.Runtime.Metadata.ModelTree.InternalTool
{
    /// <summary>
    /// Storage info for one indexed resource, extended with the assembly that holds it so the
    /// resource stream can be reopened later.
    /// </summary>
    class AsmMetadataStorageInfo : RuntimeMetadataStorageInfo
    {
        public Assembly Asm;
    }

    /// <summary>
    /// 元数据只读存储器，从指定的程序集文件中检索并加载资源（内嵌到程序集中的xml资源）
    /// </summary>
    public class AssemblyMetadataStorage : AbstractMetadataStorage
    {
        private readonly MetadataSerializer _serializer = MetadataSerializer.Instance;
        private readonly IDictionary<string, AsmMetadataStorageInfo> _storageHash;
        private string[] _asmFiles;

        public AssemblyMetadataStorage(params string[] asmFiles)
        {
            this._asmFiles = asmFiles;
            // Keys compare ignoring case, so lookups by full name do not depend on casing, and an
            // entry that differs only in case replaces the earlier one.
            this._storageHash = new Dictionary<string, AsmMetadataStorageInfo>(StringComparer.OrdinalIgnoreCase);
            this.Reload();
        }

        public override void Reload()
        {
            // Clearing first makes a reload drop resources that are gone. When a full name
            // repeats, in the same assembly or a later one, the later entry overwrites the
            // earlier, so the last in file order wins.
            this._storageHash.Clear();
            foreach (string asmFile in _asmFiles)
            {
                var asm = Assembly.LoadFile(asmFile);
                Array.ForEach(asm.GetManifestResourceNames(), (fileName) =>
                {
                    // A resource name is indexed only when it contains .metadata. after its first
                    // character and the helper also recognizes it as a metadata file.
                    if (fileName.IndexOf(".metadata.", StringComparison.OrdinalIgnoreCase)>0 && RootObjectTypeHelper.IsMetadataFile(fileName))
                    {
                        var typ = RootObjectTypeHelper.GetRootObjectType(fileName);
                        var fullname = RootObjectTypeHelper.GetRootObjectFullName(fileName);

                        this._storageHash[fullname] = new AsmMetadataStorageInfo()
                        {
                            MetadataType = typ,
                                Asm = asm,
                                StorageURL = fileName,
                                MetadataFullName = fullname
                        };
                    }

                }
                );
            }
        }

        public override string[] GetFullNames()
        {
            return this._storageHash.Values.Select(info => info.MetadataFullName).ToArray();
        }

        public override string[] GetFullNames(RootObjectType objectType)
        {
            return this._storageHash.Values.Where(info => info.MetadataType == objectType).Select(info => info.MetadataFullName).ToArray();
        }

        public override bool HasObject(string fullName)
        {
            return this._storageHash.ContainsKey(fullName);
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a name that was never indexed, so
        /// callers check HasObject first. Null is returned when the assembly yields no stream for
        /// the stored resource name.
        /// </summary>
        protected override MetadataPair InnerGetObjectPair(string fullName)
        {
            AsmMetadataStorageInfo info = this._storageHash[fullName];
            var typ = info.MetadataType;
            Stream stream = info.Asm.GetManifestResourceStream(info.StorageURL);
            if (stream == null)
            {
                return null;
            }

            try
            {
                return this._serializer.Deserialize(stream, fullName, typ, Engine);
            }
            finally
            {
                // Closing in finally releases the stream even when deserialization throws.
                stream.Close();
            }
        }

        public override MetadataStorageInfo GetStorageInfo(string metadataFullName)
        {
            AsmMetadataStorageInfo xsti = null;
            if(this._storageHash.TryGetValue(metadataFullName.ToLower(), out xsti))
            {
                return xsti;
            }
            return null;
        }

        public override MetadataStorageInfo[] StorageInfo { get { 
          return this._storageHash.Values.ToArray();
        } }
    }
}
