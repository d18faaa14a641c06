/*
 * The stored layout of an entity diagram, a root metadata object for the entity editor view. It
 * holds the shapes drawn for entities, the relation lines between them, and its own config
 * entries. The constructor creates all three collections, so a new diagram starts with empty ones.
 * SetDirty raises an IsDirty change from false to true, which marks the diagram as modified.
 */
using System.Collections.Generic;

using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Model.Diagram
{
    /// <summary>
    /// 实体图形元数据
    /// </summary>
    [XStreamAlias("diagram")]
    [RootMetadataObject("diagram", RootObjectType.EntityEditorView)]
    public class EntityDiagram:AbstractRootMetadataObject
    {
        /// <summary>
        /// 获取图元的集合
        /// </summary>
        public NoKeyNotifierList<ShapeStorage> Shapes
        {
            get { return shapes; }
            set { shapes = value; }
        }

        /// <summary>
        /// 获取关系线的集合
        /// </summary>
        public List<LineStorage> Lines
        {
            get { return lines; }
            set { lines = value; }
        }
   
        public EntityDiagram()
        {
            // The shape list is built with this diagram and the name "shapes". Lines and config
            // are plain lists and raise no change notifications.
            shapes = new NoKeyNotifierList<ShapeStorage>(this, "shapes");
            lines = new List<LineStorage>();
            config = new List<DiagramConfig>();
        }

        private NoKeyNotifierList<ShapeStorage> shapes;

        private List<LineStorage> lines;

        /// <summary>
        /// 获取实体图形资源完整ID
        /// </summary>
        public string DiagramGuid
        {
            get { return diagramGuid; }
            set { diagramGuid = value; }
        }

        private string diagramGuid;


        public List<DiagramConfig> Config
        {
            get { return config; }
            set { config = value; }
        }   

        private List<DiagramConfig> config;
        /// <summary>
        /// 将当前类标记为dirty
        /// </summary>
        public void SetDirty()
        {
            // The old value passed is always false, whatever the diagram's state was before.
            OnPropertyChanged("IsDirty", false, true);
        }



        public override RootObjectType ObjectType
        {
            get { return RootObjectType.EntityEditorView; }
        }
    }
}
