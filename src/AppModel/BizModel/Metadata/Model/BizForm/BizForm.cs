/*
 * Defines the root contract of a business form by combining component, root-metadata, inheritance
 * and engine-aware roles. It carries a settable template and form type, and exposes get-only
 * access to the master entity, the master entity name, the entity diagram and the page list. Pages
 * is typed IBizPageBaseInfo, so any page kind deriving from that interface can be placed there.
 */
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.EntityView;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizFormInfo : IBizComponentInfo, IRootMetadataObject, IMetadataObject, IOwnerAware, IInheritSupport, IMetadataEngineAware
    {
        IBizFormTemplateInfo Template
        {
            get;
            set;
        }
        BizFormType BizFormType
        {
            get;
            set;
        }
        IBizEntityInfo MasterEntity
        {
            get;
        }
        string MasterEntityName
        {
            get;
        }
        VALRELIO.Runtime.Metadata.Model.Diagram.EntityDiagram Diagram
        {
            get;
        }
        NoKeyNotifierList<IBizPageBaseInfo> Pages
        {
            get;
        }
    }
}
