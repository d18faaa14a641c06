/*
 * A reference to another root metadata object, given by name, object type and composite flag.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
	public interface IRefMetadataObject:IOwnerAware 
	{
        IRootMetadataObject Target { get; }

        string MetadataObjectName { get; set; }
        
        RootObjectType ObjectType { get; set; }
        
        bool IsComposite { get; set; }
	}
}
