/*
 * Reports property names that appear more than once among the results of a result map. It checks
 * only entries that have both a property name and a column name.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using System.Linq;
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Model.NamedSql;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="ResultValueUniqueValidator">Validator</see><br/>
	/// </summary>
	public class ResultValueUniqueValidator : AbstractMetadataValidator
	{
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.ResultValueUniqueValidatorDefaultMessageTemplate; }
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
			// The results list comes from the value under validation, while the owning result map
			// comes from the current target.
			var t_ResultList = objectToValidate as MetadataList<IResultInfo>;
			if (objectToValidate != null && currentTarget is IResultMapInfo)
			{
				var resultMapInfo = currentTarget as IResultMapInfo;
				if (resultMapInfo == null)
					return;

				foreach (IResultInfo t_Object in t_ResultList)
				{
					var errorMessage = "";
					// This filter applies only to the entry being checked. The count on the next
					// line still includes entries whose column name is empty.
					if (!string.IsNullOrEmpty(t_Object.PropertyName) && !string.IsNullOrEmpty(t_Object.ColumnName))
					{
					    // For example, with entries A, A and B, each A gets a count of 2. Two
					    // results are logged, one per duplicate occurrence, while B logs nothing.
					    int t_Count = t_ResultList.Where(item => t_Object.PropertyName == item.PropertyName).Count();
						if (t_Count > 1)
						{
							errorMessage += string.Format("属性名称【{0}】", t_Object.PropertyName);
						}
						if (!string.IsNullOrEmpty(errorMessage))
						{
							// The message argument wraps the duplicate property name in the
							// bracket label built above.
							this.LogValidationResult(validationResults,GetMessage(objectToValidate, validationUri, errorMessage),currentTarget,
								validationUri);
						}
					}
				}
			}
		}
	}
}
