/*
 * Checks that a property's column name is one of the columns of its owning persistent entity's
 * data table. The owner is found by walking up from the current target, and its table is looked up
 * by name through the engine. A missing column is reported with the column name as the message
 * argument.
 */
using System;
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 持久化实例的的字段映射表列不为空的校验器
	/// 
	///     属性的ColumnName是否在DataTable中定义
	/// </summary>
	public class PersistentEntityColumnValueValidator : AbstractMetadataValidator
	{
		#region Constructors

		/// <summary>
		/// PersistentEntityColumnValueValidator构造子
		/// </summary>
		public PersistentEntityColumnValueValidator() { }

		#endregion

		#region Methods

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			IPersistentEntityInfo parent = MetadataUtils.GetParent<IPersistentEntityInfo>(currentTarget as IOwnerAware);
			// Nothing is checked when the value is empty or not a string, when no owning entity is
			// found, or when the entity names no table.
			if (!string.IsNullOrEmpty(objectToValidate as string) && parent != null && !string.IsNullOrEmpty(parent.TableName))
			{
				IDataTableInfo table = this.Engine.TryGetObject<IDataTableInfo>(parent.TableName);
				// A table that cannot be found is skipped rather than reported.
				if (table != null)
				{
					// String Equals compares ordinally, so "code" does not match a column named
					// "CODE".
					bool contains = table.Columns.Any(p => ((IMetadataObject)p).Name.Equals(objectToValidate));
					if (!contains)
					{
						this.LogValidationResult(
							validationResults,
							this.GetMessage(
											objectToValidate,
											validationUri,
											new string[] { objectToValidate as string }),
							currentTarget,
							validationUri);
					}
				}
			}
		}

		#endregion

		#region Overriden from AbstractMetadataValidator

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.PersistentEntityColumnValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
