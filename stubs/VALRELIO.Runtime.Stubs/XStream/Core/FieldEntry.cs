// Stand-in for the third-party XStream.Core library (field-based XML serialization), which no registry serves.
using System.Reflection;

namespace XStream.Core
{
    /// <summary>
    /// A field that the object converter writes: its element name, and whether a field of a subclass already uses
    /// that name (then the element carries a defined-in attribute).
    /// </summary>
    internal sealed class FieldEntry
    {
        public FieldEntry(FieldInfo field, string name, bool shadowed)
        {
            this.Field = field;
            this.Name = name;
            this.Shadowed = shadowed;
        }

        public FieldInfo Field { get; private set; }

        public string Name { get; private set; }

        public bool Shadowed { get; private set; }
    }
}
