/*
 * Where a link opens; four members mirror HTML target keywords.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum Target
    {
        _tab,
        _modal,
        _blank,
        _self,
        _parent,
        _top,
        _extwin
    }
}
