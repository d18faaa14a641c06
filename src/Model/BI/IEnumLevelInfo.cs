/*
 * A level bound to an enum, with a settable full name and a get-only enum info.
 */
using VALRELIO.Runtime.Metadata.Model.Enums;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IEnumLevelInfo : ILevelInfo
    {
        string EnumFullName { get; set; }

        IEnumInfo EnumInfo { get; }
    }
}
