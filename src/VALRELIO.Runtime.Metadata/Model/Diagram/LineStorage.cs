/*
 * A serializable record of one relation line in an entity diagram. It holds its own ID and the
 * name of the relation it draws. The start and end shapes are referenced by ID, the orientations
 * are strings, and the bend points are kept as a list. None of its setters raise change
 * notifications.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.Model.Diagram
{
    [XStreamAlias("lineStorage")]
    public class LineStorage {

        /// <summary>
        /// 获取元数据的唯一ID
        /// </summary>
        public string ID
        {
            get { return linGuid; }
            set { linGuid = value; }
        }
        
        /// <summary>
        /// 获取关系线关联的实体间关系的完整名称
        /// </summary>
        public string RelationName
        {
            get { return relationName; }
            set { relationName = value; }
        }

        /// <summary>
        /// 获取起始实体形状的ID
        /// </summary>
        public string StartShape
        {
            // Holds a shape's ID as a string, not a shape object, so it must match the ID of a
            // ShapeStorage in the same diagram.
            get { return beginShape; }
            set { beginShape = value; }
        }

        /// <summary>
        /// 获取终止实体形状的ID
        /// </summary>
        public string EndShape
        {
            get { return endShape; }
            set { endShape = value; }
        }

        /// <summary>
        /// 获取关系线的曲折点集合
        /// </summary>
        public List<BendPointStorage> BendPoints
        {
            get { return bendPoints; }
            set { bendPoints = value; }
        }


        /// <summary>
        /// This starts empty, so a new line is straight between its two shapes until bend points
        /// are added.
        /// </summary>
        private List<BendPointStorage> bendPoints = new List<BendPointStorage>();

        private string linGuid;

        private string relationName;

        private string beginShape;

        private string endShape;

        public string StartOrientation
        {
            get { return startOrientation; }
            set { startOrientation =  value; }
        }

        public string EndOrientation
        {
            get { return endOrientation; }
            set { endOrientation = value; }
        }

        private string startOrientation;

        private string endOrientation;
    }
}
