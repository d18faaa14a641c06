/*
 * Attribute that supplies the validator rejecting a statement whose GSql text contains the "#"
 * character.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql
{
	using System;
	using VALRELIO.Runtime.Validation;
	using VALRELIO.Runtime.Validation.Validators;

	/// <summary>
	/// 命名表达式语法属性验证器
	/// </summary>
	public class StatementGSqlValueStyleValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// 创建命名表达式语法属性验证器
		/// </summary>
		/// <param name="targetType"></param>
		/// <returns></returns>
		protected override Validator DoCreateValidator(Type targetType)
		{
			// A new validator instance is returned on each call.
			return new StatementGSqlValueStyleValidator();
		}
	}
}
