/*
 * Checks that the result map name given on a select refers to a result map declared in the
 * enclosing named SQL, and logs the missing name otherwise.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using System;
	using System.Linq;
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Model.Entity;
	using VALRELIO.Runtime.Metadata.Model.NamedSql;
	using VALRELIO.Runtime.Metadata.Utils;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="ResultMapExistValidator">Validator</see><br/>
	/// </summary>
	public class ResultMapExistValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultMapExistValidatorDefaultMessageTemplate; }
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
		    // A null or empty name means no result map is referenced, so nothing is reported.
		    if (objectToValidate == null || string.IsNullOrEmpty(objectToValidate.ToString()))
				return;

		    var t_SelectInfo = currentTarget as ISelectInfo;

		    if (string.IsNullOrEmpty(objectToValidate.ToString()))
				return;
			var resultMapName = objectToValidate.ToString();
			// The parent named SQL is found by walking up from the select's owner chain.
			var parentNamedSql = MetadataUtils.GetParent<INamedSqlInfo>((IOwnerAware)t_SelectInfo);

			// The check passes when no parent named SQL is found, or when a result map with
			// exactly this name exists. The string comparison is case-sensitive. An empty
			// ResultMaps list makes the condition false, so the name is reported as missing.
			if (parentNamedSql == null || (parentNamedSql.ResultMaps.Count != 0 && parentNamedSql.ResultMaps.Any(resultMap => resultMapName.Equals(resultMap.Name))))
				return;
			// The name is passed as a message argument so the text can show which result map is
			// missing.
			this.LogValidationResult(validationResults,
				GetMessage(objectToValidate, validationUri, resultMapName),
				currentTarget,
				validationUri);
		}
	}
}
