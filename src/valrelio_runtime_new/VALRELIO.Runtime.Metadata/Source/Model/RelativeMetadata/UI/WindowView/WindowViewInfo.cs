/*
 * Builds model trees from a metadata engine, offering a TryBuildTree variant alongside BuildTree.
 */
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder
{
    public interface IModelTreeBuilder
    {
        IModelTree[] BuildTree(IMetadataEngine engine);

        IModelTree[] TryBuildTree(IMetadataEngine engine);
    }
}
