/*
 * A link: a URL whose meaning UrlType selects, parameters, target, page size, and a Reset method.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IHyperlinkInfo : IOwnerAware
    {
        string Url { get; set; }

        UrlType UrlType { get; set; }

        MetadataList<IParameterInfo> Params { get; }

        string Target { get; set; }
        int PageHeight { get; set; }
        int PageWidth { get; set; }

        void Reset();
    }
}
