/*
 * Holds the settings of a toolbar category: position, category type, button alignment, data
 * source, a class string, a page size limit and a lazily built list of toolbar items. Every setter
 * follows one pattern: with notification on it saves the old value, writes the new one, then
 * raises a change event with both; otherwise it only writes.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("tbCategory")]
    public class ToolbarCategoryInfo : AbstractMetadataObject, IToolbarCategoryInfo
    {
        /// <summary>
        /// The enum fields start at their default zero value and maxPageSize at 0 until a setter
        /// assigns them.
        /// </summary>
        CategoryType type;
        AlignType buttonAlign;
        string dataSource;
        MetadataList<IToolbarItemInfo> items;
        ToolbarPosition position;
        int maxPageSize;

        public ToolbarPosition Position
        {
            get { return position; }
            set 
            {
                if (NotifyEnabled)
                {
                    // Reads the field directly while the other setters read through their getters;
                    // both yield the same stored value here.
                    var old = position;
                    position = value;
                    OnPropertyChanged("Position", old, value);
                }
                else position = value;
            }
        }

        public CategoryType Type
        {
            get { return type; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = Type;
                    type = value;
                    OnPropertyChanged("Type", old, value);
                }
                else type = value;
            }
        }

        public AlignType ButtonAlign
        {
            get { return buttonAlign; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = ButtonAlign;
                    buttonAlign = value;
                    OnPropertyChanged("ButtonAlign", old, value);
                }
                else buttonAlign = value;
            }
        }

        public MetadataList<IToolbarItemInfo> Items
        {
            get 
            {
                // The list is created on first read and owned by this category under the name
                // "items", so callers never receive null.
                if (items == null)
                {
                    items = new MetadataList<IToolbarItemInfo>(this, "items");
                }
                return items;
            }
        }

        public string DataSource
        {
            get { return dataSource; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = DataSource;
                    dataSource = value;
                    OnPropertyChanged("DataSource", old, value);
                }
                else dataSource = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, so Cls reads non-null until a caller assigns null.
        /// </summary>
        string cls = "";

        public string Cls
        {
            get { return cls; }
            set
            {
                if (NotifyEnabled)
                {
                    var old = cls;
                    cls = value;
                    OnPropertyChanged("Cls", old, value);
                }
                else cls = value;
            }
        }

        public int MaxPageSize
        {
            get { return maxPageSize; }
            set
            {
                // An event fires even when the new page size equals the current one.
                if (NotifyEnabled)
                {
                    var old = maxPageSize;
                    maxPageSize = value;
                    OnPropertyChanged("MaxPageSize", old, value);
                }
                else maxPageSize = value;
            }
        }
    }
}
