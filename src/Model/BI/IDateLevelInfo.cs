/*
 * A date level that can refer to one calendar part, with a get-only list of referenced values.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IDateLevelInfo : ILevelInfo
    {

        ReferencedDateLevelType ReferencedType { get; set; }
        MetadataList<IReferencedDateLevelValue> ReferencedValue { get; }

    }
}
