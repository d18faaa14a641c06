/*
 * Declares a single read-only array of target metadata names for wrapper implementations.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizMetadataWrapper
    {
        string[] TargetMetadataNames
        {
            get;
        }
    }
}
