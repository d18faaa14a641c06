/*
 * Declares the business-level property model. IBizPropertyInfo and IRefEntityInfo each point back
 * to their owner through BizEntity, typed as the concrete BizEntityInfo, and they match the
 * element types of IBizEntityInfo.Properties and RefEntities. IRefFieldInfo describes one field
 * pulled through a reference and is the element type of IBizRefInfo.RefFields. IBizDataTypeInfo
 * repeats the type-related members of IBizPropertyInfo, adds layout members, and replaces the
 * reference with an IBizRefInfo. It is the type held by IBizPropertyTemplateInfo.
 */
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.DataDict;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.UI;
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Combines naming, a property and data type, permission flags, sizing, a default value, an
    /// entity reference, display settings and enum, dictionary or expression sources for one
    /// business property.
    /// </summary>
    public interface IBizPropertyInfo : IOwnerAware
    {
        BizEntityInfo BizEntity
        {
            get;
        }
        string Name
        {
            get;
            set;
        }
        IMultilingualField Alias
        {
            get;
            set;
        }
        BizPropertyType PropertyType
        {
            get;
            set;
        }
        /// <summary>
        /// IsUserDefine has no setter, so only the implementation decides it.
        /// </summary>
        bool IsUserDefine
        {
            get;
        }
        string BizDimension
        {
            get;
            set;
        }
        bool CanModify
        {
            get;
            set;
        }
        /// <summary>
        /// CanSave is get-only, while CanModify and CanDisplay beside it are settable.
        /// </summary>
        bool CanSave
        {
            get;
        }
        bool CanDisplay
        {
            get;
            set;
        }
        bool IsAuthControl
        {
            get;
            set;
        }
        BizDataType DataType
        {
            get;
            set;
        }
        /// <summary>
        /// Length and Scale are plain ints with no range set by the interface.
        /// </summary>
        int Length
        {
            get;
            set;
        }
        int Scale
        {
            get;
            set;
        }
        string DefaultValue
        {
            get;
            set;
        }
        /// <summary>
        /// RefEntity is settable and shares its type with the entries of
        /// IBizEntityInfo.RefEntities.
        /// </summary>
        IRefEntityInfo RefEntity
        {
            get;
            set;
        }
        string DisplayProperty
        {
            get;
            set;
        }
        /// <summary>
        /// AdditionalProperty, AdditionalPrefix and AdditionalPostfix are three independent strings
        /// beside DisplayProperty.
        /// </summary>
        string AdditionalProperty
        {
            get;
            set;
        }
        string AdditionalPrefix
        {
            get;
            set;
        }
        string AdditionalPostfix
        {
            get;
            set;
        }
        /// <summary>
        /// EnumName, DataDictID and Expression are separate settable strings, and the interface
        /// does not say which of them applies for a given PropertyType.
        /// </summary>
        string EnumName
        {
            get;
            set;
        }
        string DataDictID
        {
            get;
            set;
        }
        string Expression
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Describes a reference from a business entity to a persistent entity, exposed as the get-only
    /// TargetEntity, with a settable dimension name and auth flag.
    /// </summary>
    public interface IRefEntityInfo : IOwnerAware
    {
        BizEntityInfo BizEntity
        {
            get;
        }
        string Name
        {
            get;
            set;
        }
        IMultilingualField Alias
        {
            get;
            set;
        }
        bool IsUserDefine
        {
            get;
        }
        /// <summary>
        /// IsUserDefine and IsOverride are get-only, so callers can only read them.
        /// </summary>
        bool IsOverride
        {
            get;
        }
        IPersistentEntityInfo TargetEntity
        {
            get;
        }
        string BizDimName
        {
            get;
            set;
        }
        bool IsAuthControl
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IRefFieldInfo : IOwnerAware
    {
        string Name
        {
            get;
            set;
        }
        IMultilingualField Alias
        {
            get;
            set;
        }
        /// <summary>
        /// IsRedundance is a flag paired with RedundanceProperty, the name of the property it
        /// relates to.
        /// </summary>
        bool IsRedundance
        {
            get;
            set;
        }
        string RedundanceProperty
        {
            get;
            set;
        }
    }
}
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// Carries the same type settings as IBizPropertyInfo, but links to its reference through
    /// IBizRefInfo and names the dimension BizDimName instead of BizDimension.
    /// </summary>
    public interface IBizDataTypeInfo : IOwnerAware
    {
        BizPropertyType PropertyType
        {
            get;
            set;
        }
        BizDataType DataType
        {
            get;
            set;
        }
        int Length
        {
            get;
            set;
        }
        int Scale
        {
            get;
            set;
        }
        string DefaultValue
        {
            get;
            set;
        }
        string EnumName
        {
            get;
            set;
        }
        string DataDictID
        {
            get;
            set;
        }
        string Expression
        {
            get;
            set;
        }
        IBizRefInfo BizRefInfo
        {
            get;
            set;
        }
        string BizDimName
        {
            get;
            set;
        }
        bool CanModify
        {
            get;
            set;
        }
        bool CanDisplay
        {
            get;
            set;
        }
        bool IsAuthControl
        {
            get;
            set;
        }
        /// <summary>
        /// ColSpan, RowSpan and Format are layout settings that IBizPropertyInfo does not declare.
        /// </summary>
        int ColSpan
        {
            get;
            set;
        }
        int RowSpan
        {
            get;
            set;
        }
        string Format
        {
            get;
            set;
        }
    }
}
