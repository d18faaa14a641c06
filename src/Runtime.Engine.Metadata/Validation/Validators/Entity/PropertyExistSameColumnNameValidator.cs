/*
 * Warns when a persistent property, or a link property not on an embedded relation, uses a column
 * name already taken by another property of its persistent entity or a non-abstract ancestor.
 * DoValidate finds the owning entity and column name. ExistSameColumnName then searches ancestors
 * first, then the entity's own properties, and stores the clashing property's name in a field that
 * DoValidate reads to build the message.
 */
using System;
using System.Linq;

using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 校验属性映射的列名是否与实体（含父实体）中其他属性映射的列名重复
	/// </summary>
	public class PropertyExistSameColumnNameValidator : AbstractMetadataValidator
	{
		#region **********Fields**********
		/// <summary>
		/// Set by ExistSameColumnName only when it returns true, and read right after that call.
		/// </summary>
		private string _sameColumnNamePropertyName;
		#endregion

		public override Runtime.Validation.ResultType Level
		{
			get
			{
				return ResultType.Warning;
			}
		}

		#region Overriden from AbstractMetadataValidator

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			if (currentTarget == null)
			{
				return;
			}

			// For any other target type these stay empty or null, so the check below is skipped.
			IPersistentEntityInfo entity = null;
			string columnName = "";
			IPropertyInfo property = null;
			if (currentTarget is IPersistentPropertyInfo)
			{
				IPersistentPropertyInfo pp = currentTarget as IPersistentPropertyInfo;
				property = pp;
				entity = MetadataUtils.GetParent<IPersistentEntityInfo>(pp);
				columnName = pp.ColumnName;
			}
			else if (currentTarget is ILinkPropertyInfo)
			{
				ILinkPropertyInfo lp = currentTarget as ILinkPropertyInfo;
				// A relation that cannot be found gives null, which is not Embedded, so the
				// property is still checked.
				if (Engine.TryGetObject<IRelationInfo>(lp.RelationName)?.RelationType == RelationType.Embedded)
				{
					return;
				}

				property = lp;
				entity = MetadataUtils.GetParent<IPersistentEntityInfo>(lp);
				columnName = lp.ColumnName;
			}

			if (!string.IsNullOrEmpty(columnName) && property != null && entity != null)
			{
				if (ExistSameColumnName(columnName, entity, property))
				{
					// The message gets the checked property's name first and the clashing one
					// second.
					string message = this.GetMessage(
										objectToValidate,
										validationUri,
										new string[] { property.Name, _sameColumnNamePropertyName });

					this.LogValidationResult(validationResults, message, currentTarget, validationUri);
				}
			}
		}

		/// <summary>
		/// Uses ordinal, case-sensitive equality, so Code and CODE do not clash. Example: A on E
		/// maps to CODE, and E's non-abstract parent has B mapped to CODE, so the result is true
		/// and B is recorded.
		/// </summary>
		private bool ExistSameColumnName(string columnName, IPersistentEntityInfo entityInfo, IPropertyInfo excludePropertyInfo)
		{
			// Recursion stops at an abstract ancestor, so it and everything above it are not
			// searched.
			if (entityInfo.ParentEntity != null && !entityInfo.ParentEntity.IsAbstracted && ExistSameColumnName(columnName, entityInfo.ParentEntity, excludePropertyInfo))
			{
				return true;
			}

			foreach (IPersistentPropertyInfo px in entityInfo.GetAllPersistentProperties())
			{
				// Reference inequality keeps the property from matching itself.
				if (px != excludePropertyInfo && columnName.Equals(px.ColumnName))
				{
					_sameColumnNamePropertyName = px.Name;
					return true;
				}
			}

			foreach (ILinkPropertyInfo px in entityInfo.GetAllLinkProperties())
			{
				if (Engine.TryGetObject<IRelationInfo>(px.RelationName)?.RelationType == RelationType.Embedded)
				{
					continue;
				}

				if (px != excludePropertyInfo && columnName.Equals(px.ColumnName))
				{
					_sameColumnNamePropertyName = px.Name;
					return true;
				}
			}

			return false;
		}

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.PropertyExistSameColumnNameValidatorValidatorDefaultMessageTemplate;
			}
		}
		#endregion
	}
}
