/*
 * Records a result when a link property's relation has a null or empty column name. Targets that
 * are not link properties are ignored.
 */
using System;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 关联属性对应的列的名称不能为空
	/// </summary>
	public class LinkPropertyColumnNameNotEmptyValidator : AbstractMetadataValidator
	{
		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			// The is test alone already fails for null.
			if (currentTarget != null && currentTarget is ILinkPropertyInfo)
			{
				// Any exception while reading the relation or its column name, such as from a null
				// relation, is caught and dropped, so that property records no result.
				try
				{
					IRelationInfo relation = (currentTarget as ILinkPropertyInfo).Relation;
					if (string.IsNullOrEmpty(relation.ColumnName))
					{
						this.LogValidationResult(
						validationResults,
						this.GetMessage(
										objectToValidate,
										validationUri,
										new string[] { }),
						currentTarget,
						validationUri);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.LinkPropertyColumnNotEmptyValidatorDefaultMessageTemplate;
			}
		}
	}
}
