namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	using System;
	using VALRELIO.Runtime.Validation;
	using VALRELIO.Runtime.Validation.Validators;

	/// <summary>
	/// 查询属性校验说明属性<br/>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class QueryPropertyValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// Do the create validator.
		/// </summary>
		/// <param name="targetType">Type of the target.</param>
		/// <returns>Validator instance</returns>
		protected override Validator DoCreateValidator(Type targetType)
		{
			return new QueryPropertyValueValidator();
		}
	}
}
