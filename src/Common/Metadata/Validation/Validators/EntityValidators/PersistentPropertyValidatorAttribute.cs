/*
 * Attribute that lets one property carry several persistent-property validations; each time the
 * framework asks it for a validator, it returns a new PersistentPropertyValueValidator.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	using System;
	using VALRELIO.Runtime.Validation;
	using VALRELIO.Runtime.Validation.Validators;

	/// <summary>
	/// 实体持久化属性校验说明属性<br/>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class PersistentPropertyValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// 创建持久化属性校验器对象
		/// </summary>
		/// <param name="targetType"></param>
		/// <returns></returns>
		protected override Validator DoCreateValidator(Type targetType)
		{
			return new PersistentPropertyValueValidator();
		}
	}
}
