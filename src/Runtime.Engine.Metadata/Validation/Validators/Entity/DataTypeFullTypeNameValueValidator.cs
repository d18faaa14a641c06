/*
 * Reports an empty full type name on a data type whose basic type calls for one. Any other target
 * or basic type returns without a result.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 如果不是简单类型属性中的类型名称不能为空
	/// </summary>
	public class DataTypeFullTypeNameValueValidator : AbstractMetadataValidator
	{
		#region Overriden from AbstractMetadataValidator

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			DataType dataType = currentTarget as DataType;
			if (dataType != null)
			{
				// Because && binds tighter than ||, this test passes when the basic type is not
				// simple and not DataDict, or when it is VALRELIOEnum, whatever _BasicTypeCode
				// says about it.
				if (!_BasicTypeCode.IsSimpleType(dataType.BasicType) &&
                    dataType.BasicType != BasicDataType.DataDict||
                    dataType.BasicType == BasicDataType.VALRELIOEnum)
				{
					// EntityKey can pass the outer test, but it never needs a type name here.
					if (dataType.BasicType != BasicDataType.EntityKey)
					{
						// The value is read as a string, so a null or non-string value counts as
						// empty.
						if (string.IsNullOrEmpty(objectToValidate as string))
						{
							this.LogValidationResult(
							validationResults,
							this.GetMessage(
											objectToValidate,
											validationUri,
											new string[] { }),
							currentTarget,
							validationUri);

							return;
						}
					}
				}
			}
		}

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.DataTypeFullTypeNameValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
