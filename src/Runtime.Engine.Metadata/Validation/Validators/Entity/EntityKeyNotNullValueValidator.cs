/*
 * Requires a key on query entities and on persistent entities that are not abstract. When the key
 * value is null, one message is recorded.
 */
using System.Linq;

using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
	/// <summary>
	/// 主键不能是空的校验器：
	/// 1. 如果是非抽象的持久化实例，必须有主键
	/// 2. 如果是查询实体，必须有主键
	/// </summary>
	public class EntityKeyNotNullValueValidator : AbstractMetadataValidator
	{
		#region Overriden from AbstractMetadataValidator

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			IEntityInfo entity = currentTarget as IEntityInfo;
			if (entity == null)
			{
				return;
			}

			// A query entity needs a key whatever else it is. The early return stops an entity
			// that is also persistent from being reported a second time below.
			if (entity is IQueryEntityInfo && objectToValidate == null)
			{
				this.LogValidationResult(
						validationResults,
						this.GetMessage(
										objectToValidate,
										validationUri,
										new string[] { }),
						currentTarget,
						validationUri);
				return;
			}

			if (entity is IPersistentEntityInfo)
			{
				IPersistentEntityInfo persistentEntity = (entity as IPersistentEntityInfo);
				// An abstract persistent entity may leave its key null; only concrete ones are
				// reported.
				if (!persistentEntity.IsAbstracted &&
					objectToValidate == null)
				{
					// The message takes no arguments; the entity is identified by the target and
					// URI logged with it.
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

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.EntityKeyNotNullValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
