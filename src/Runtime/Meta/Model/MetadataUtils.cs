/*
 * Deep-copies metadata objects by serializing them with the shared MetadataSerializer into a
 * memory stream, rewinding it, and deserializing a new object graph. Both overloads throw
 * ArgumentNullException on null. The generic overload returns default(T) when the deserialized
 * object is not a T.
 */
using System;
using System.IO;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model
{
	public static class MetadataExtension
	{
		public static IRootMetadataObject DeepClone(this IRootMetadataObject obj)
		{
			if (obj == null) {
				throw new ArgumentNullException("Object cannot be null");
			}

			using (Stream stream = new MemoryStream()) {
				MetadataSerializer.Instance.SerializeObject(obj, stream);
				// Rewinds to the start so deserialization reads the bytes just written rather than
				// an empty tail.
				stream.Seek(0, SeekOrigin.Begin);
				return (IRootMetadataObject)MetadataSerializer.Instance.DeserializeObject(stream);
			}
		}

		public static T DeepClone<T>(this T obj) where T : IOwnerAware
		{
			if (obj == null) {
				throw new ArgumentNullException("Object cannot be null");
			}

			using (Stream stream = new MemoryStream()) {
				MetadataSerializer.Instance.SerializeObject(obj, stream);
				stream.Seek(0, SeekOrigin.Begin);
                var ret = MetadataSerializer.Instance.DeserializeObject(stream);
                if (ret is T)
                {
                    return (T)ret;
                }
                
                return default(T);
                
			}
		}


	}
}
