namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	using System.Linq;
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Model.Entity;
	using VALRELIO.Runtime.Metadata.Model.Query;
	using VALRELIO.Runtime.Metadata.Utils;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="QueryPropertyValueValidator">Validator</see><br/>
	/// </summary>
	public class QueryPropertyValueValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.QueryPropertyValueValidatorDefaultMessageTemplate; }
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
 
			IQueryEntityInfo parentEntity = MetadataUtils.GetParent<IQueryEntityInfo>(currentTarget as IOwnerAware);

			if (!string.IsNullOrEmpty(objectToValidate as string) && parentEntity != null)
			{
				IPropertyInfo property = parentEntity.Properties.FirstOrDefault(p => p.Name.Equals(objectToValidate));
				if (property != null && !(property is IPersistentPropertyInfo) && !(property is IQueryPropertyInfo))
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
