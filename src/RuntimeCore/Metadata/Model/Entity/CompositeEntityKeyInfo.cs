/*
 * Extends the entity key with a list of key property names, managed by name through AddProperty,
 * RemoveProperty and Contains, plus a count and an array of key property objects. Because the
 * interface is internal, only its own assembly can see it.
 */
using System.Collections.Generic;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    internal interface ICompositeEntityKeyInfo : IEntityKeyInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        IList<string> Properties
        {
            get;
        }
        int PoroertyCount
        {
            get;
        }
        IPropertyInfo[] KyeProperties
        {
            get;
        }
        void AddProperty(string propertyName);
        void RemoveProperty(string propertyName);
        bool Contains(string propertyName);
    }
}
