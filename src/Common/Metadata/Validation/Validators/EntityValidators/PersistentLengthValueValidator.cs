/*
 * Checks a persistent property's integer length against a range set by its basic data type, and
 * logs one validation result when the length falls outside that range. The lower bound is always
 * 1, and each failure message receives the type label, the lower bound and the upper bound as
 * arguments. Types not handled in the switch are not checked.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	using VALRELIO.Runtime.Metadata.Model;
	using VALRELIO.Runtime.Metadata.Model.Entity;
	using VALRELIO.Runtime.Metadata.Utils;
	using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
	using VALRELIO.Runtime.Validation;

	/// <summary>
	/// <see cref="PersistentLengthValueValidator">Validator</see><br/>
	/// </summary>
	public class PersistentLengthValueValidator : AbstractMetadataValidator
	{
		
		/// <summary>
		/// Gets the default message template.
		/// </summary>
		/// <value>The default message template.</value>
		protected override string DefaultMessageTemplate
		{
			get	{ return ValidatorsResources.PersistentLengthValueValidatorDefaultMessageTemplate; }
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
			// The cast is to the concrete PersistentPropertyInfo class, so any other
			// implementation of the interface gives null and the check is skipped.
			IPersistentPropertyInfo parentEntity = currentTarget as PersistentPropertyInfo;
			// Only boxed int values are checked, so a long or short length is passed over without
			// a result.
			if (objectToValidate != null && objectToValidate is int && parentEntity != null)
			{
				int tempIntValue = (int)objectToValidate;
				switch (parentEntity.DataType.BasicType)
				{

					case BasicDataType.String:
						// A Unicode string gets half the upper bound of a non-Unicode one. For
						// example, a length of 3000 fails here and passes in the non-Unicode
						// branch.
						if (parentEntity.IsUnicode)
						{
							if (tempIntValue >= 1 && tempIntValue <= 2000)
							{ }
							else
							{
								// The "(Unicode)" prefix separates this message from the
								// non-Unicode one, since both report the String type.
								this.LogValidationResult(validationResults,
							 GetMessage(objectToValidate, validationUri,"(Unicode)" + parentEntity.DataType.BasicType.ToString(), "1", 2000.ToString()),
							 currentTarget,
							 validationUri);
							}
						}
						else
						{
							// Zero or a negative length also fails here, because the lower bound
							// is 1.
							if (tempIntValue >= 1 && tempIntValue <= 4000)
							{ }
							else
							{
								this.LogValidationResult(validationResults,
							  GetMessage(objectToValidate, validationUri, parentEntity.DataType.BasicType.ToString(), "1", 4000.ToString()),
							  currentTarget,
							  validationUri);
							}
						}
						break;
					// Decimal and Double share the same 1 to 20 range.
					case BasicDataType.Decimal:
					case BasicDataType.Double:
						if (tempIntValue >= 1 && tempIntValue <= 20)
						{ }
						else
						{
							this.LogValidationResult(validationResults,
						   GetMessage(objectToValidate, validationUri, parentEntity.DataType.BasicType.ToString(), "1", 20.ToString()),
						   currentTarget,
						   validationUri);
						}
						break;

					case BasicDataType.Binary:
						if (tempIntValue >= 1 && tempIntValue <= 2000)
						{ }
						else
						{
							this.LogValidationResult(validationResults,
						    GetMessage(objectToValidate, validationUri, parentEntity.DataType.BasicType.ToString(), "1", 2000.ToString()),
						    currentTarget,
						    validationUri);
						}
						break;
				}
				 
			}
		} 
	}
}
