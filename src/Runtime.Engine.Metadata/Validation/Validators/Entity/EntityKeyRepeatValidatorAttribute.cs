/*
 * Attribute that attaches a new EntityKeyRepeatValueValidator to a property. It may be repeated on
 * one property and is not inherited.
 */
using System;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// EntityKeyRepeatValidator 属性
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class EntityKeyRepeatValidatorAttribute : ValidatorAttribute
	{
		protected override Validator DoCreateValidator(Type targetType)
		{
			return new EntityKeyRepeatValueValidator();
		}
	}
}
