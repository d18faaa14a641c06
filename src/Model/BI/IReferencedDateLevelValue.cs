/*
 * One referenced date value, held as a settable MultilingualDictionary.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IReferencedDateLevelValue : IMetadataObject
    {
        MultilingualDictionary ValueCollection { get; set; }
    }
}
