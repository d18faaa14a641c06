/*
 * Compares an entity key with the key of the entity's declared parent entity and records a result
 * when the parent has a key that differs. The owning persistent entity is found by walking owners
 * up from the current target, and the parent entity is looked up by name through the engine.
 */
using System;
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
	/// 主键重复的校验器
	/// 
	///     如果一个持久化实例的父实例的主键不为空且与其不相同则记录校验错误
	/// </summary>
	public class EntityKeyRepeatValueValidator : AbstractMetadataValidator
	{
		#region Constructors

		/// <summary>
		/// EntityKeyRepeatValueValidator构造子
		/// </summary>
		public EntityKeyRepeatValueValidator() { }

		#endregion

		#region Methods

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			IPersistentEntityInfo parent = MetadataUtils.GetParent<IPersistentEntityInfo>(currentTarget as IOwnerAware);
			if (objectToValidate is IEntityKeyInfo)
			{
				// The cast is to the concrete EntityKeyInfo, so other IEntityKeyInfo
				// implementations become null and are skipped.
				IEntityKeyInfo entityKey = objectToValidate as EntityKeyInfo;
				if (entityKey != null && !string.IsNullOrEmpty(parent.ParentEntityName))
				{
					IPersistentEntityInfo parentEntity = this.Engine.TryGetObject<IPersistentEntityInfo>(parent.ParentEntityName);
					// If the parent cannot be found, or has no key, there is nothing to compare
					// and no result is recorded.
					if (parentEntity != null
						&& parentEntity.EntityKey != null
						&& !entityKey.Equals(parentEntity.EntityKey))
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
		}

		#endregion

		#region Overriden from AbstractMetadataValidator

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.EntityKeyRepeatValueValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
