namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using System;
	using VALRELIO.Runtime.Validation;
	using VALRELIO.Runtime.Validation.Validators;

	/// <summary>
	/// 结果映射名称是否存在<br/>
	/// </summary> 
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class ResultMapExistValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// Do the create validator.
		/// </summary>
		/// <param name="targetType">Type of the target.</param>
		/// <returns>Validator instance</returns>
		protected override Validator DoCreateValidator(Type targetType)
		{
			return new ResultMapExistValidator();
		}
	}
}
