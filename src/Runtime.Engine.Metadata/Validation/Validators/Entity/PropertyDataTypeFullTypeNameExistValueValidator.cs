/*
 * Checks that a non-empty full type name resolves to a root metadata object registered with the
 * engine. When it does not, a message without arguments is recorded.
 */
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 属性的数据类型的全名称是否存在
	/// 
	///     当数据类型的BasicType不为BasicDataType.RuntimeClass时数据类型的FullName，
	///     应该对应在工程的模型文件中配置的数据类型，通过属性的强校验器检查。
	///     而当为BasicDataType.RuntimeClass时，数据类型的名称应该为已经编译的程序集中的类型。
	///     这种类型的判断可以交给代码生成器来辨别。
	///     数据字典类型同样不做判断。
	/// </summary>
	public class PropertyDataTypeFullTypeNameExistValueValidator : AbstractMetadataValidator
	{
		#region Constructors

		/// <summary>
		/// PropertyDataTypeFullTypeNameExistValueValidator构造子
		/// </summary>
		public PropertyDataTypeFullTypeNameExistValueValidator() { }

		#endregion

		#region Methods

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			// An empty name returns here with no result; DataTypeFullTypeNameValueValidator is the
			// validator that reports empty names.
			if (!string.IsNullOrEmpty(objectToValidate as string))
			{
				// The target is cast without a null test, so a DataType target is a precondition
				// whenever a name is present.
				DataType dataType = currentTarget as DataType;
				if (dataType.BasicType == BasicDataType.RuntimeClass ||
					dataType.BasicType == BasicDataType.DataDict)
				{
					return;
				}

				string fullTypeName = objectToValidate as string;
				// The lookup uses the full name alone, so any root object with that name satisfies
				// the check, whatever its kind.
				IRootMetadataObject root = this.Engine.TryGetObject<IRootMetadataObject>(fullTypeName);
				if (root == null)
				{
					this.LogValidationResult(
						validationResults,
						this.GetMessage(
										objectToValidate,
										validationUri,
										new string[] { }),
						currentTarget,
						validationUri);
				}
			}
		}

		#endregion

		#region Overriden from AbstractMetadataValidator

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.PropertyDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
