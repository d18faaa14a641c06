/*
 * Root metadata object for a group of named SQL, registered as root type NamedSql and serialized
 * as "namedsql". It owns two lists keyed by item name, one of result maps and one of statements.
 * Both are created in the constructor with this root as owner, so their object paths hang off it.
 * Besides the usual non-empty, 50-character and identifier checks, Name carries a validator bound
 * to the NamedSql root type.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
	/// <summary>
	/// 命名SQL元数据对象
	/// </summary>
	[RootMetadataObject("namedsql", RootObjectType.NamedSql)]
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("namedsql")]
	#endregion

	public class NamedSqlInfo : AbstractRootMetadataObject, INamedSqlInfo
	{
		#region Name
		[NotNullOrEmptyValidator]
		[StringLengthValidator(50)]
		[IdentificationStringValidator]
		[MetadataRootObjectNameValidator(RootObjectType.NamedSql)]
		public new string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}
		#endregion

		#region ResultMaps
		
		private MetadataList<IResultMapInfo> resultMaps;
		[MetadataListValidator]
		public MetadataList<IResultMapInfo> ResultMaps {
			get {
				return resultMaps;
			}
		}
		#endregion

		#region Statements
		
		private MetadataList<IStatementInfo> statements;
		[MetadataListValidator]
		public MetadataList<IStatementInfo> Statements {
			get {
				return statements;
			}
		}
		#endregion

		/// <summary>
		/// Fixed value, so the reported type always agrees with the RootMetadataObject attribute on
		/// the class.
		/// </summary>
		public override RootObjectType ObjectType {
			get {
				return RootObjectType.NamedSql;
			}
		}

		public NamedSqlInfo()
		{
			this.resultMaps = new MetadataList<IResultMapInfo>(this, "resultMaps");
			this.statements = new MetadataList<IStatementInfo>(this, "statements");
		}
	}
}
