/*
 * Declares an expression string with a get-only list of property mappings, each tying a property
 * to a related entity alias.
 */
using VALRELIO.Runtime.Metadata.Mapping;
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    public interface IQueryExpressionMapping : IPropertyExpression
    {
        string Expression
        {
            get;
            set;
        }
        MetadataList<IQueryPropertyMapping> Mappings
        {
            get;
        }
    }
}
