/*
 * A key-value entry of a diagram's configuration, aliased as "diagramConfig" for serialization,
 * with a flag that marks the entry as a system one. The properties are plain get/set wrappers over
 * their fields.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Diagram
{
    [XStreamAlias("diagramConfig")]
    public class DiagramConfig
    {
        private string key;
        private string value;
        private bool isSystem;

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool IsSystem
        {
            get { return isSystem; }
            set { isSystem = value; }
        }


    }
}
