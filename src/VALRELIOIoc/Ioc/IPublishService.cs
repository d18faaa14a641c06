/*
 * Publishes a business component with optional PublishOptions, undoes a publish, and disables or
 * enables the component.
 */
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.Runtime.Ioc
{
    public interface IPublishService
    {
        void Publish(IBizComponentInfo bizComp, PublishOptions options=null);
        void UndoPublish(IBizComponentInfo bizComp);
        void SetDisable(IBizComponentInfo bizComp);
        void SetEnable(IBizComponentInfo bizComp);
    }
}
