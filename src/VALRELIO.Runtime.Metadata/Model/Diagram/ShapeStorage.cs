/*
 * The stored state of one shape in an entity diagram: position, size, title, colour, collapsed
 * state, the metadata it shows and its own config list. It derives from ValueChangeNotifier, but
 * only MetadataFullName raises a change event. Every other setter just assigns the value. The
 * constructor creates the config list, so a new shape starts with an empty, non-null one.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.Diagram;
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.Model.Diagram
{
    /// <summary>
    /// 图元元数据类
    /// </summary>
    [XStreamAlias("Shape")]
    public class ShapeStorage: ValueChangeNotifier
    {

        /// <summary>
        /// 获取实体元数据对象当前是否是显示摘要还是详细视图
        /// </summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set { collapsed = value; }
        }

        /// <summary>
        /// 获取该图形的标题
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 获取图形相对于图形组件的水平位置
        /// </summary>
        public int X
        {
            // Position is in integer units relative to the diagram component. Width and Height
            // below are stored the same way.
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// 获取图形相对于图形组件的垂直位置
        /// </summary>
        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// 获取或者设置宽度
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// 获取或者设置高度
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// 元数据类型字符串表示
        /// </summary>
        public string MetadataType
        {
            get { return metadataType; }
            set { metadataType = value; }
        }

        /// <summary>
        /// 系统对象颜色
        /// </summary>
        public int BgColor
        {
            // The colour is kept as a single int and is not parsed here.
            get { return bgColor; }
            set { bgColor = value; }
        }

        /// <summary>
        /// 对象的名称
        /// </summary>
        public string MetadataFullName
        {
            get { return metadataFullName; }
            set
            {
                // String != compares by value, so setting the same name again raises no event. A
                // real change passes the previous and new names to OnPropertyChanged.
                if (value != metadataFullName)
                {
                    String prev = metadataFullName;
                    metadataFullName = value;
                    this.OnPropertyChanged("MetadataFullName", prev, value);
                }
            }
        }

        /// <summary>
        /// 获取元数据的唯一ID
        /// </summary>
        public string ID
        {
            // LineStorage.StartShape and EndShape refer to shapes by this ID.
            get { return shapeGuid; }
            set { shapeGuid = value; }
        }

        private bool collapsed;

        private string text;

        private int x;

        private int y;

        private int width;

        private int height;
        
        private int bgColor;


        private string metadataFullName;

        private string shapeGuid;
        
        private string metadataType;

        private List<DiagramConfig> config;
        
        public ShapeStorage()
        {
            config = new List<DiagramConfig>();
        }

        public List<DiagramConfig> Config
        {
            get { return config; }
            set { config = value; }
        }





    }
}
