// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace XStream.Core
{
    /// <summary>
    /// Compares objects by reference (the object stack must not use the objects' own Equals).
    /// </summary>
    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();

        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
