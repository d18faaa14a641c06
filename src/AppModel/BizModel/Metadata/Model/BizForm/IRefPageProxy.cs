/*
 * Declares an internal enum, since no modifier is given, with EntityView as 0 and GridView as 1.
 */
using VALRELIO.Runtime.Metadata.Mapping;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    enum RefPageViewType
    {
        EntityView,
        GridView
    }
}
