/*
 * Models one grid column as a component whose type is fixed to GridColumn at construction, with a
 * renderer, an editor, display flags, width, alignment, a data path and an order. Its Properties
 * list is seeded from ColumnPropertyRegistry for the current ColumnType. The list is rebuilt when
 * the registry's count for that type differs from the stored count. Changing ColumnType with
 * notifications on discards the list, so the next read reseeds it. Renderer and Editor also go
 * through OnOwnerAwareFieldChanged, whatever the value of NotifyEnabled.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 网格列信息。
    /// </summary>
    [XStreamAlias("gridColumn")]
    public class GridColumnInfo : BaseComponent, IGridColumnInfo
    {
        public GridColumnInfo()
        {
            // Set in the constructor, so every new column reports ComponentType.GridColumn before
            // any other property is assigned.
            this.Type = ComponentType.GridColumn;
        }

        private FunctionInfo renderer;
        /// <summary>
        /// 获得或设置列渲染器。
        /// </summary>
        public FunctionInfo Renderer
        {
            get { return renderer; }
            set
            {
                var old = renderer;
                renderer = value;
                // Called before the NotifyEnabled check and independent of it, so it runs even
                // when no property-change event is raised. It receives the old renderer, the new
                // renderer and the property name.
                this.OnOwnerAwareFieldChanged(old, value, "Renderer");
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("Renderer", old, value);
                }
            }
        }

        public override MetadataList<IComponentPropertyInfo> Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new MetadataList<IComponentPropertyInfo>(this, "properties");
                    // On the first read, ColumnPropertyRegistry fills the new list for the current
                    // ColumnType.
                    ColumnPropertyRegistry.InitProperty(properties, this.ColumnType);
                }
                else
                {
                    var propertyInfos = ColumnPropertyRegistry.GetProperties(this.ColumnType);
                    // The list is rebuilt only when the registry knows this column type and its
                    // property count differs from the stored list. Equal counts keep the stored
                    // list even if the names differ. Example: the stored list has 4 entries and
                    // the registry now defines 5, so a fresh list of 5 is built.
                    if (propertyInfos != null && properties.Count != propertyInfos.Count)
                    {
                        var newProperties = new MetadataList<IComponentPropertyInfo>(this, "properties");
                        ColumnPropertyRegistry.InitProperty(newProperties, this.ColumnType);
                        foreach (var item in properties)
                        {
                            // A value carries over only when exactly one new property has the same
                            // name. Stored entries with no match, or with more than one match, are
                            // dropped. New properties keep whatever InitProperty gave them.
                            var currentColumnProperty = newProperties.Where(c => c.Name == item.Name);
                            if (currentColumnProperty.Count() == 1)
                            {
                                currentColumnProperty.Single().Value = item.Value;
                            }
                        }
                        // Replaces the field, so a list reference obtained before this read is no
                        // longer the one the column holds.
                        this.properties = newProperties;
                    }
                }

                return properties;
            }
        }

        private bool readOnly;
        /// <summary>
        /// 获得或设置一个值，表示是否只读。
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                // The string passed to OnPropertyChanged must match the property name. Each setter
                // here follows the same order: capture the old value, assign, then notify.
                if (NotifyEnabled)
                {
                    var old = ReadOnly;
                    readOnly = value;
                    OnPropertyChanged("ReadOnly", old, value);
                }
                else readOnly = value;
            }
        }

        private bool locked;
        public bool Locked
        {
            get { return locked; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Locked;
                    locked = value;
                    OnPropertyChanged("Locked", old, value);
                }
                else locked = value;
            }
        }

        private bool hidden;

        /// <summary>
        /// 获得或设置一个值，表示是否隐藏。
        /// </summary>
        public bool Hidden
        {
            get { return hidden; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = hidden;
                    hidden = value;
                    OnPropertyChanged("Hidden", old, value);
                }
                else hidden = value;
            }
        }

        private string renderHandler;

        /// <summary>
        /// 获取或设置渲染器处理器。
        /// </summary>
        public string RenderHandler
        {
            get { return renderHandler; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = renderHandler;
                    renderHandler = value;
                    OnPropertyChanged("RenderHandler", old, value);
                }
                else
                {
                    renderHandler = value;
                }
            }
        }

        private IBaseField editor;

        /// <summary>
        /// 获得或设置编辑器。
        /// </summary>
        public IBaseField Editor
        {
            get { return editor; }
            set
            {
                var old = editor;
                editor = value;

                // Same order as Renderer: the owner-aware hook runs first and unconditionally, and
                // the change event follows only when notifications are on.
                this.OnOwnerAwareFieldChanged(old, value, "Editor");
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("Editor", old, value);
                }
            }
        }

        private GridColumnType columnType;

        public GridColumnType ColumnType
        {
            get { return columnType; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = ColumnType;
                    columnType = value;
                    // With notifications on, switching the column type clears and drops the old
                    // property list, so the next Properties read seeds it for the new type. With
                    // notifications off, the existing list is kept unchanged.
                    if (this.properties != null)
                    {
                        this.properties.Clear();
                        this.properties = null;
                    }
                    OnPropertyChanged("ColumnType", old, value);
                }
                else columnType = value;
            }
        }

        /// <summary>
        /// A column is 100 wide until another width is assigned.
        /// </summary>
        private int width = 100;

        /// <summary>
        /// 获得或设置列宽。
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Width;
                    width = value;
                    OnPropertyChanged("Width", old, value);
                }
                else width = value;
            }
        }

        private AlignType align;

        /// <summary>
        /// 获得或设置对齐方式。
        /// </summary>
        public AlignType Align
        {
            get { return align; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Align;
                    align = value;
                    OnPropertyChanged("Align", old, value);
                }
                else align = value;
            }
        }

        private string path;

        /// <summary>
        /// 获得或设置数据路径。
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Path;
                    path = value;
                    OnPropertyChanged("Path", old, value);
                }
                else path = value;
            }
        }

        private int order;
        public int Order
        {
            get { return order; }
            set
            {
                if (NotifyEnabled)
                {
                    int old = Order;
                    order = value;
                    OnPropertyChanged("Order", old, value);
                }
                else
                    order = value;
            }
        }
    }
}
