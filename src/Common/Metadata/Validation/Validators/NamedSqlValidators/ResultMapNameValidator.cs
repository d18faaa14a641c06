using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	/// <summary>
	/// <see cref="ResultMapNameValidator">Validator</see><br/>
	/// </summary>
	public class ResultMapNameValidator : AbstractMetadataValidator
	{
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultMapNameValidatorDefaultMessageTemplate; }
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
		}
	}
}
