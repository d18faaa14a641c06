/*
 * Ties one property, settable by name and exposed get-only, to the list of business dimensions
 * attached to it.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.BizDim;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public interface IPropertyDimControlInfo:IOwnerAware
    {
        string PropertyName { get; set; }
        IPropertyInfo Property { get; }

        NoKeyNotifierList<IBizDimensionInfo> Dimensions { get; }

    }
}
