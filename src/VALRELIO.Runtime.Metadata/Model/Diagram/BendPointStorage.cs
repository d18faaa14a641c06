/*
 * Holds one bend point of a relationship line as plain mutable data: an integer X/Y offset and a
 * flag for whether that offset is measured from the start shape, tagged with the alias
 * "bendPointStorage" for the serialization engine.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Diagram
{
    /// <summary>
    /// 关系线曲折点元数据
    /// </summary>
    [XStreamAlias("bendPointStorage")]
    public class BendPointStorage
    {

        /// <summary>
        /// 获取曲折点相对于图形组件或图元的水平位置
        /// </summary>
        public int X
        {
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// 获取曲折点相对于图形组件或图元的垂直位置
        /// </summary>
        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// 获取该曲折点是否是相对于起始形状的相对位置
        /// </summary>
        public bool RelativeToStartShape
        {
            get { return relativeToStartShape; }
            set { relativeToStartShape = value; }
        }

        /// <summary>
        /// The setters store any int unchecked, so negative offsets are kept as given.
        /// </summary>
        private int x;

        private int y;

        /// <summary>
        /// Defaults to false, so a new point is not relative to the start shape until set.
        /// </summary>
        private bool relativeToStartShape;
    }
}
