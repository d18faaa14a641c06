/*
 * Describes a page action: a handler name, multilingual text and tooltip, hidden and disabled
 * flags, shortcut, icon and parameters; IPageInfo keeps these in Actions.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IActionInfo : IMetadataObject, IOwnerAware, IInheritSupport
    {
        string Handler { get; set; }
        MultilingualField Text { get; set; }
        bool IsImported { get; set; }
        bool Disabled { get; set; }
        bool Hidden { get; set; }
        string Shortcut { get; set; }
        string Icon { get; set; }
        MultilingualField Tooltip { get; set; }
        MetadataList<ParameterInfo> Params { get; }
    }
}
