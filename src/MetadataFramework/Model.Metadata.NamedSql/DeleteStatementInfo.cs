/*
 * Delete statement metadata, serialized as "delete"; adds no members to its base.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    [XStreamAlias("delete")]
    public class DeleteStatementInfo : AbstractStatementInfo
    {

    }
}
