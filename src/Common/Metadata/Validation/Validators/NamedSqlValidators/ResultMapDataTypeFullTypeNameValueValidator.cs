using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="ResultMapDataTypeFullTypeNameValueValidator">Validator</see><br/>
	/// </summary>
	public class ResultMapDataTypeFullTypeNameValueValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultMapDataTypeFullTypeNameValueValidatorDefaultMessageTemplate; }
		}
		
		/// <summary>
		/// Performs the validation.
		/// </summary>
		/// <param name="objectToValidate">Validation object</param>
		/// <param name="currentTarget">Validation target object</param>
		/// <param name="validationUri">Validation uri</param>
		/// <param name="validationResults">Result set of validate</param> 
		protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
		{
            var t_DataType = currentTarget as DataType;

		    if (t_DataType == null) return;

		    if ((_BasicTypeCode.IsSimpleType(t_DataType.BasicType) || t_DataType.BasicType == BasicDataType.DataDict) && t_DataType.BasicType != BasicDataType.VALRELIOEnum) return;

            if (string.IsNullOrEmpty(objectToValidate as string))
            {
                this.LogValidationResult(validationResults,
                         GetMessage(objectToValidate, validationUri),
                         currentTarget,
                         validationUri);
            }
			 
		}
	}
}
