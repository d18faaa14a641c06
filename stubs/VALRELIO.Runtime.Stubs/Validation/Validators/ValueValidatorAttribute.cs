// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Puts a validator of the member's value on a property.
    /// </summary>
    public abstract class ValueValidatorAttribute : ValidatorAttribute
    {
    }
}
