using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.NamedSql;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	/// <summary>
	/// <see cref="StatementGSqlValueStyleValidator">Validator</see><br/>
	/// </summary>
	public class StatementGSqlValueStyleValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.StatementGSqlValueStyleValidatorDefaultMessageTemplate; }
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
			if (objectToValidate != null && currentTarget is IStatementInfo)
			{
				IStatementInfo statement = currentTarget as IStatementInfo;
				if (!string.IsNullOrEmpty(statement.GSql) && statement.GSql.Contains("#"))
				{
					this.LogValidationResult(validationResults,
						GetMessage(objectToValidate, validationUri, statement.Name),
						currentTarget,
						validationUri);
				}
			}
		} 
	}
}
