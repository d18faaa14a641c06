/*
 * Base metadata for a named SQL statement: a name, a result data type, a collection flag, the GSql
 * text and an owned parameter list. It also has a helper that turns a simple-data-type name into a
 * runtime .NET type name. Each settable property follows one pattern: when NotifyEnabled is true
 * the old value is captured, the field is assigned, and OnPropertyChanged reports old and new;
 * otherwise the field is only assigned.
 */
using System;
using System.Data;
using VALRELIO.Runtime;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Enums;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
	public abstract class AbstractStatementInfo : AbstractMetadataObject, IStatementInfo
	{
		private string resultDataType;
		private bool isCellection;
		private string gsql;
		private MetadataList<ISqlParamInfo> parameters;

		public AbstractStatementInfo()
		{
			// This statement is passed as owner, with member name "parameters". The list builds
			// its ObjectPath from this object's path and takes its NotifyEnabled from this object
			// when it is a change notifier.
			this.parameters = new MetadataList<ISqlParamInfo>(this, "parameters");
		}

		#region Name
		/// <summary>
		/// Name is redeclared only to attach validators: it must be non-empty, at most 50
		/// characters and an identification string. Storage stays in the base class.
		/// </summary>
		[StringLengthValidator(50)]
		[NotNullOrEmptyValidator]
		[IdentificationStringValidator]
		public new string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}
		#endregion

		public string ResultDataType {
			get {
				return this.resultDataType;
			}
			set {
				if (this.NotifyEnabled) {
					var oldValue = this.resultDataType;
					this.resultDataType = value;
					this.OnPropertyChanged("ResultDataType", oldValue, value);
				} else {
					this.resultDataType = value;
				}
			}
		}

		public bool IsCollection {
			get {
				return this.isCellection;
			}
			set {
				if (this.NotifyEnabled) {
					var oldValue = this.isCellection;
					this.isCellection = value;
					this.OnPropertyChanged("IsCollection", oldValue, value);
				} else {
					this.isCellection = value;
				}
			}
		}

		[StatementGSqlValueStyleValidator]
		[NotNullOrEmptyValidator]
		[ObjectValidator]
		public string GSql {
			get {
				return this.gsql;
			}
			set {
				if (this.NotifyEnabled) {
					var oldValue = this.gsql;
					this.gsql = value;
					this.OnPropertyChanged("GSql", oldValue, value);
				} else {
					this.gsql = value;
				}
			}
		}

		[MetadataListValidator]
		public MetadataList<ISqlParamInfo> Parameters {
			get {
				return this.parameters;
			}
		}
	}

	internal static class SimpleDataTypeClass
	{
                /// <summary>
                /// Maps a SimpleDataType name to a full .NET type name. For example, "Long" gives
                /// "System.Int64", and "BinaryBlob" gives "System.Byte[]". Null or empty input
                /// gives "void". Enum.Parse is case-sensitive here and throws ArgumentException for
                /// names that are not enum members. An enum value with no case gives an empty
                /// string.
                /// </summary>
                internal static string GetSimpleDataTypeRuntimeFullName(this String simpleDataType)
		{
			if (string.IsNullOrEmpty(simpleDataType)) {
				return "void";
			}
			SimpleDataType type = (SimpleDataType)Enum.Parse(typeof(SimpleDataType), simpleDataType);
			switch (type) {
				case SimpleDataType.Boolean:
					return typeof(Boolean).FullName;
				case SimpleDataType.Long:
					return typeof(Int64).FullName;
				case SimpleDataType.Char:
					return typeof(Char).FullName;
				case SimpleDataType.DateTime:
					return typeof(DateTime).FullName;
				case SimpleDataType.Decimal:
					return typeof(Decimal).FullName;
				case SimpleDataType.Double:
					return typeof(Double).FullName;
				case SimpleDataType.Integer:
					return typeof(Int32).FullName;
				case SimpleDataType.Binary:
				case SimpleDataType.BinaryBlob:
					return typeof(Byte[]).FullName;
				case SimpleDataType.String:
				case SimpleDataType.StringClob:
					return typeof(String).FullName;
				case SimpleDataType.DataTable:
					return typeof(DataTable).FullName;
				case SimpleDataType.DataSet:
					return typeof(DataSet).FullName;
				default:
					return string.Empty;
			}
		}
	}
}
