/*
 * Predicate deciding whether a root metadata object, given its engine, is accepted.
 */
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder
{
    public delegate bool Accept(IRootMetadataObject metadata, IMetadataEngine engine);
}
