/*
 * For an entity that shares its parent's table, checks that same-named properties across the other
 * entities stored in that table have the same data type. It climbs to the ancestor that lets
 * subclasses use its table, gathers that ancestor's descendants, and compares property pairs.
 */
using System.Collections.Generic;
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
	/// 当前持久化实例的继承树上的实例中的属性名称和属性类型是共同的
	/// </summary>
	public class PropertyNameAndPropertyDataTypeEqualValidator : AbstractMetadataValidator
	{
		#region Overriden from AbstractMetadataValidator

		protected override void DoValidate(object objectToValidate, object currentTarget, Runtime.Validation.ValidationURI validationUri, Runtime.Validation.ValidationResults validationResults)
		{
			IPersistentEntityInfo pClass = currentTarget as IPersistentEntityInfo;
			if (!pClass.UseParentTable)
			{
				return;
			}

			List<IPersistentEntityInfo> list = new List<IPersistentEntityInfo>();
			// The climb starts at the entity itself. If the entity allows subclasses to use its
			// table, it is returned; otherwise the climb continues only while each entity uses its
			// parent's table.
			IPersistentEntityInfo allowSubUseMyTableEntityName = AllowSubUseMyTableEntityName(pClass);
			if (allowSubUseMyTableEntityName == null)
			{
				return;
			}

			// The ancestor itself is not in the list, only its descendants. Example: A allows
			// sharing; B sits under A, shares A's table and does not allow sharing; C sits under B
			// and shares B's table. Validating B climbs to A, and B is then compared with C.
			list = (List<IPersistentEntityInfo>)GetAllSubEntityList(pClass, allowSubUseMyTableEntityName);
			foreach (IPersistentEntityInfo entity in list)
			{
				foreach (IPropertyInfo parentProp in pClass.Properties)
				{
					foreach (IPropertyInfo subProp in entity.Properties)
					{
						// Each same-named pair whose data types differ records its own result,
						// with the entity name, the descendant name and the property name.
						if (((IMetadataObject)parentProp).Name == ((IMetadataObject)subProp).Name && parentProp.DataType != subProp.DataType)
						{
							this.LogValidationResult(
								validationResults,
								this.GetMessage(
												objectToValidate,
												validationUri,
												new string[] { pClass.Name, entity.Name, parentProp.Name }),
								currentTarget,
								validationUri);
						}
					}
				}
			}
		}

		private IList<IPersistentEntityInfo> GetAllSubEntityList(IPersistentEntityInfo currentEntity, IPersistentEntityInfo entityInfo)
		{
			List<IPersistentEntityInfo> list = new List<IPersistentEntityInfo>();
			foreach (IPersistentEntityInfo innerEntityInfo in entityInfo.InheritedEntities)
			{
				// The current entity is left out by full name but still recursed into, so its own
				// descendants are included.
				if (innerEntityInfo.FullName != currentEntity.FullName)
				{
					list.Add(innerEntityInfo);
				}

				IList<IPersistentEntityInfo> subList = GetAllSubEntityList(currentEntity, innerEntityInfo);
				list.AddRange(subList);
			}

			return list;
		}

		private IPersistentEntityInfo AllowSubUseMyTableEntityName(IPersistentEntityInfo entity)
		{
			if (entity == null)
			{
				return null;
			}

			if (entity.AllowSubUseMyTable)
			{
				return entity;
			}

			if (entity.UseParentTable)
			{
				return AllowSubUseMyTableEntityName(entity.ParentEntity);
			}

			return null;
		}

		protected override string DefaultMessageTemplate
		{
			get
			{
				return ValidatorsResources.PropertyNameAndPropertyDataTypeEqualValidatorDefaultMessageTemplate;
			}
		}

		#endregion
	}
}
