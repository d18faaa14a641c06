/*
 * Checks a property name against all properties of its owning entity and against the entity's own
 * name. A separate result is recorded for each rule broken.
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
	/// 属性名称校验器：
	/// 1. 属性名称在实体中不能重复的校验器
	/// 2. 属性名称不能和实体名称相同
	/// </summary>
	public class PropertyNameExistValueValidator : AbstractMetadataValidator
	{
		#region Overriden from AbstractMetadataValidator

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			IEntityInfo entity = MetadataUtils.GetParent<IEntityInfo>(currentTarget as IOwnerAware);
			// GetAllProperties includes the property being checked, so one match is the property
			// itself and only a count above one means a duplicate. For example, properties Code,
			// Name, Code give a count of 2 for "Code".
			IPropertyInfo[] properties = entity.GetAllProperties();

			int count = 0;
			foreach (IPropertyInfo property in properties)
			{
				if (property.Name.Equals(objectToValidate as string))
				{
					count++;
				}
			}

			if (count > 1)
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

			if (entity.Name.Equals(objectToValidate as string))
			{
				// The template is switched only after the duplicate result has been logged, so
				// that result keeps the default text. The new template stays set on this instance
				// after the method returns.
				base.MessageTemplate = ValidatorsResources.PropertyNameEqualsEntityNameValueValidatorDefaultMessageTemplate;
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

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.PropertyNameExistValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
