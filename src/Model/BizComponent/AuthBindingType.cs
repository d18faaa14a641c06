/*
 * What an authorization binding targets: a page, a page state or action, a query, or a service
 * operation.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum AuthBindingType
    {
        Page,
        PageState,
        PageAction,
        Query,
        ServiceOperation
    }
}
