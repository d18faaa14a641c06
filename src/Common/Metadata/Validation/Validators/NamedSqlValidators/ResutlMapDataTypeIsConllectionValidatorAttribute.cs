namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using System;
	using VALRELIO.Runtime.Validation;
	using VALRELIO.Runtime.Validation.Validators;

	/// <summary>
	/// 查询实体属性类型是否集合验证 <see cref="Validator">Validator</see><br/>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class ResutlMapDataTypeIsConllectionValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// Do the create validator.
		/// </summary>
		/// <param name="targetType">Type of the target.</param>
		/// <returns>Validator instance</returns>
		protected override Validator DoCreateValidator(Type targetType)
		{
			return new ResultMapDataTypeIsConllectionValueValidator();
		}
	}
}
