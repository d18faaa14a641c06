/*
 * A data-bound grid view with its columns and a header made of header rows.
 */
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IGridViewInfo : IBaseView,IDataSourceBinding
    {
        NoKeyNotifierList<HeaderRowInfo> Header { get; }
        MetadataList<IGridColumnInfo> Columns { get; }
    }
}
