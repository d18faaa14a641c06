using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.UI.CommandCollection;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    enum RefPageViewType
    {
        EntityView,
        GridView
    }
}
