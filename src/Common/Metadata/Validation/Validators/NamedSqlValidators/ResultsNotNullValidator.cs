namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Model.NamedSql;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="ResultsNotNullValidator">Validator</see><br/>
	/// </summary>
	public class ResultsNotNullValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultsNotNullValidatorDefaultMessageTemplate; }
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
			MetadataList<IResultInfo> t_ResultList = objectToValidate as MetadataList<IResultInfo>;
			if (currentTarget is IResultMapInfo)
			{
				if (t_ResultList == null || t_ResultList.Count == 0)
				{
					this.LogValidationResult(validationResults,
						GetMessage(objectToValidate, validationUri, (currentTarget as IResultMapInfo).Name),
						currentTarget,
						validationUri);
				}
			}
		} 
	}
}
