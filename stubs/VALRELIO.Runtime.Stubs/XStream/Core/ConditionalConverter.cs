// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System;

namespace XStream.Core
{
    /// <summary>
    /// A converter that can also handle types other than the one it is registered for:
    /// the marshaller asks Match for a type that has no converter registered for itself.
    /// </summary>
    public interface ConditionalConverter : IConverter
    {
        bool Match(Type type);
    }
}
