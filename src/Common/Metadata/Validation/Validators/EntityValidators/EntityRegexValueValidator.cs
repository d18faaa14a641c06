using System.Text.RegularExpressions;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Validation;

    /// <summary>
    /// <see cref="EntityRegexValueValidator">Validator</see><br/>
    /// </summary>
    public class EntityRegexValueValidator : AbstractMetadataValidator
	{
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.EntityRegexValueValidatorDefaultMessageTemplate; }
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
			    var t_Regux = objectToValidate as string;

			    bool t_Result = false;
			    try
			    {
			        var t_Regex = new Regex(t_Regux);
			        if (t_Regex != null)
			        {
			            t_Result = true;
			        }
			    }
			    catch
			    {}

			    if(!t_Result)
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
