namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="ResultMapDataTypeFullTypeNameExistValueValidator">Validator</see><br/>
	/// </summary>
	public class ResultMapDataTypeFullTypeNameExistValueValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultMapDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate; }
		}
		
		/// <summary>
		/// Performs the validation.
		/// </summary>
		/// <param name="objectToValidate">Validation object</param>
		/// <param name="currentTarget">Validation target object</param>
		/// <param name="validationUri">Validation uri</param>
		/// <param name="validationResults">Result set of validate</param>
		protected override void DoValidate(object objectToValidate, object currentTarget,
			ValidationURI validationUri, ValidationResults validationResults)
		{		  
		    if (!string.IsNullOrEmpty(objectToValidate as string))
			{
				string t_DataTypeValue = objectToValidate as string;

				IRootMetadataObject obj = this.Engine.TryGetObject<IRootMetadataObject>(t_DataTypeValue);

				if (obj == null)
				{
					this.LogValidationResult(validationResults,
								  GetMessage(objectToValidate, validationUri),
								  currentTarget,
								  validationUri);
				}
			} 
		}
	}
}
