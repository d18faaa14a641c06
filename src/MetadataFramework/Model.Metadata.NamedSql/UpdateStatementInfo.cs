/*
 * Update statement metadata, serialized as "update"; adds no members to its base.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    [XStreamAlias("update")]
    public class UpdateStatementInfo : AbstractStatementInfo
    {

    }
}
