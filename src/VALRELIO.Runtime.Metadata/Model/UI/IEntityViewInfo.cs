/*
 * A view bound to a data source that shows its fields in categories styled by CategoryStyle.
 */
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IEntityViewInfo : IBaseView,IDataSourceBinding
    {
        CategoryStyle CategoryStyle { get; set; }
        MetadataList<IEntityCategoryInfo> Categories { get; }
    }
}
