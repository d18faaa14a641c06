/*
 * Whether a hyperlink URL names a page model or an address.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum UrlType
    {
        PageModel, 
        UrlAddress
    }
}
