/*
 * Root metadata object for a reusable business property template, whose only content is its data
 * type settings. BizDataTypeInfo is created on first read, without locking, using the Engine at
 * that moment. The created object keeps that engine even if Engine is set later, and the property
 * has no setter.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    [RootMetadataObject("bizPropertyTemplateInfo", RootObjectType.BizPropertyTemplateInfo)]
    [XStreamAlias("bizPropertyTemplateInfo")]
    public class BizPropertyTemplateInfo : AbstractRootMetadataObject, IBizPropertyTemplateInfo
    {
        private IBizDataTypeInfo bizDataTypeInfo;

        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.BizPropertyTemplateInfo;
            }
        }

        public IBizDataTypeInfo BizDataTypeInfo
        {
            get
            {
                if (bizDataTypeInfo == null)
                {
                    bizDataTypeInfo = new BizDataTypeInfo(this.Engine);
                }
                return bizDataTypeInfo;
            }
        }
    }
}
