/*
 * Marks a class as a root metadata object with an alias and a RootObjectType, both fixed by the
 * constructor because the setters are private.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Model
{
    public class RootMetadataObjectAttribute : Attribute
    {
        public string Alias { get; private set; }
        public RootObjectType RootObjectType { get; private set; }

        public RootMetadataObjectAttribute(string alias, RootObjectType type)
        {
            this.Alias = alias;
            this.RootObjectType = type;
        }
    }
}
