/*
 * Root metadata object for a business dimension, registered under the tag bizDim. It adds no
 * members of its own; it only fixes ObjectType to BusinessDimension, matching the type given in
 * its RootMetadataObject attribute.
 */
using VALRELIO.Runtime.Metadata.Model.Enums;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.BizDim
{
    /// <summary>
    /// 业务维度信息
    /// </summary>
    [XStreamAlias("bizDim")]
    [RootMetadataObject("bizDim", RootObjectType.BusinessDimension)]
    public class BizDimensionInfo : AbstractRootMetadataObject, IBizDimensionInfo
    {
        public override RootObjectType ObjectType
        {
            get
            {
                return RootObjectType.BusinessDimension;
            }
        }
    }
}
