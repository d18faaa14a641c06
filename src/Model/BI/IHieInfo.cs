/*
 * A hierarchy made of level references, each of which carries its own Index.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IHieInfo : IMetadataObject
    {
        MetadataList<ILevelRefInfo> LevelRefs { get; }
    }
}
