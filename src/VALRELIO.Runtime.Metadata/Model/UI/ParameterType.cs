/*
 * Kind of parameter value, numbered from 1 so 0 names no member.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum ParameterType
    {
        Entity = 1,
        QueryPlan,
        String,
        Date,
        Boolean,
        Number,
        Expression
    }
}
