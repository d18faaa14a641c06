/*
 * Describes a grid bound to a data source, stamped as ComponentType.GridView in its constructor,
 * with two lazily created collections: header rows, each itself a list of header columns, and the
 * column definitions.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("gridView")]
    public class GridViewInfo : DataSouceBindingView, IGridViewInfo 
    {
        private NoKeyNotifierList<HeaderRowInfo> header;
        private MetadataList<IGridColumnInfo> columns;
        public GridViewInfo()
        {
            this.Type = ComponentType.GridView;
        }

        public NoKeyNotifierList<HeaderRowInfo> Header
        {
            get
            {
                // Both lists are built on first read with this grid as owner, so neither getter
                // returns null.
                if (header == null)
                {
                    header = new NoKeyNotifierList<HeaderRowInfo>(this, "header");
                }
                return header;
            }
        }

      
        public MetadataList<IGridColumnInfo> Columns
        {
            get
            {
                if (columns == null)
                {
                    columns = new MetadataList<IGridColumnInfo>(this, "columns");
                }
                return columns;
            }
        }
    }
}
