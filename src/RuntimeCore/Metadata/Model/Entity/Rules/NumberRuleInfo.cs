/*
 * Specializes the range rule with string bounds and adds a NumberType, where Integer is 0 and so
 * the default and Decimal is 3.
 */
using System.Xml.Serialization;
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public enum NumberType
    {
        Integer,
        Long,
        Double,
        Decimal
    }
}
namespace VALRELIO.Runtime.Metadata.Model.Entity.Rules
{
    public interface INumberRuleInfo : IRangeRuleInfo<string>, IConstraintRuleInfo, IRuleInfo, IMetadataObject, IOwnerAware, IInheritSupport
    {
        NumberType NumberType
        {
            get;
            set;
        }
    }
}
