/*
 * Insert-statement metadata: adds no members to AbstractStatementInfo and is serialized under the
 * "insert" alias.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
	#region XStreamAliasAttribute

    [XStreamAliasAttribute("insert")]
	#endregion

	public class InsertStatementInfo : AbstractStatementInfo
	{
	}
}
