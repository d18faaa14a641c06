/*
 * Checks the business properties of a business entity against its target entity. DoValidate reads
 * the entity from currentTarget and the properties from objectToValidate. If the target entity is
 * missing, or has no properties, it logs that and stops. Otherwise it runs three independent
 * checks on each property: its target property belongs to the target entity, any named business
 * dimension exists, and a reference property's referenced entity and its display and additional
 * fields exist. The two fields carry state from DoValidate to the helpers, so the helpers rely on
 * DoValidate having set them earlier in the same call.
 */
namespace VALRELIO.Runtime.Metadata.Validation.Validators.BizForm
{
    using System;
    using System.Linq;

    using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
    using VALRELIO.Runtime.Metadata.Model;
    using VALRELIO.Runtime.Validation;
    using VALRELIO.Runtime.Metadata.Model.BizForm;
    using VALRELIO.Runtime.Metadata.Model.Entity;
    using VALRELIO.Runtime.Metadata.Model.BizDim;

    /// <summary>
    /// 业务实体的属性验证器
    /// </summary>
    public class PropertiesValueValidator : AbstractMetadataValidator
    {
        #region Private Fields

        /// <summary>
        /// The entity under validation, set at the start of each DoValidate call.
        /// </summary>
        private BizEntityInfo _BizEntity;

        /// <summary>
        /// All properties of the target entity. It is filled before the per-property checks and
        /// read by ValidatePropertyExist.
        /// </summary>
        private IPropertyInfo[] _AllPropertiesofEntity;

        #endregion

        #region Protected Methods

        protected override void DoValidate(
            object objectToValidate, 
            object currentTarget, 
            ValidationURI validationUri, 
            ValidationResults validationResults)
        {
            this._BizEntity = currentTarget as BizEntityInfo;
            NoKeyNotifierList<IBizPropertyInfo> properties = objectToValidate as NoKeyNotifierList<IBizPropertyInfo>;

            // When there is no entity, or there are no properties to check, nothing is reported,
            // even if the target entity is missing.
            if (this._BizEntity == null || properties == null || properties.Count == 0)
            {
                return;
            }
            // Without a target entity none of the per-property checks can run, so a single result
            // names the missing entity and validation ends.
            if (_BizEntity.TargetEntity == null)
            {
                base.LogValidationResult(
                    validationResults,
                    GetMessage(objectToValidate, validationUri, string.Format("目标实体【{0}】不存在", _BizEntity.TargetEntityName)),
                    currentTarget,
                    validationUri);
                return;
            }
            _AllPropertiesofEntity = _BizEntity.TargetEntity.GetAllProperties();
            if (properties != null && properties.Count > 0)
            {
                // An entity with no properties would make every property fail the existence check,
                // so one summary result is logged instead.
                if (_AllPropertiesofEntity == null || _AllPropertiesofEntity.Length == 0)
                {
                    base.LogValidationResult(
                        validationResults,
                        GetMessage(objectToValidate, validationUri, string.Format("目标实体【{0}】没有任何属性", _BizEntity.TargetEntityName)),
                        currentTarget,
                        validationUri);
                    return;
                }
            }

            // The three checks run for every property regardless of earlier failures, so one
            // property can produce several results.
            Array.ForEach(properties.ToArray(), p =>
            {
                ValidatePropertyExist(p, objectToValidate, currentTarget, validationUri, validationResults);
                ValidatePropertyBizDim(p, objectToValidate, currentTarget, validationUri, validationResults);
                ValidateByPropertyType(p, objectToValidate, currentTarget, validationUri, validationResults);
            });
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.PropertiesValueValidatorDefaultMessageTemplate;

            }
        }

        public override ResultType Level
        {
            get { return ResultType.Error; }
        }
        #endregion

        #region Private methods


        /// <summary>
        /// Assumes each item is a BizPropertyInfo, because the cast throws InvalidCastException
        /// otherwise. Membership in the array uses the default equality of the property objects.
        /// </summary>
        private void ValidatePropertyExist(IBizPropertyInfo property, object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (!_AllPropertiesofEntity.Contains(((BizPropertyInfo)property).TargetProperty))
            {
                base.LogValidationResult(
                 validationResults,
                 GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】目标属性不存在", (property).Name)),
                 currentTarget,
                 validationUri);
            }
        }

        /// <summary>
        /// A property without a business dimension passes. A named dimension must be found by
        /// Engine.TryGetObject as an IBizDimensionInfo, and a null result is reported.
        /// </summary>
        private void ValidatePropertyBizDim(IBizPropertyInfo property, object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (string.IsNullOrEmpty(property.BizDimension))
            {
                return;
            }
            var bizDim = Engine.TryGetObject<IBizDimensionInfo>(property.BizDimension);
            if (bizDim == null)
            {
                base.LogValidationResult(
                    validationResults,
                    GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】的业务维度【{1}】不存在", property.Name, property.BizDimension)),
                    currentTarget,
                    validationUri);
            }
        }

        /// <summary>
        /// Only reference properties are checked; every other property type passes.
        /// </summary>
        private void ValidateByPropertyType(IBizPropertyInfo property, object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            var returnValue = true;
            switch (property.PropertyType)
            {
                case BizPropertyType.RefProperty:
                    if (property.RefEntity == null)
                    {
                        returnValue = false;
                        if (!returnValue)
                        {
                            base.LogValidationResult(
                              validationResults,
                              GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】的参照实体不存在", property.Name)),
                              currentTarget,
                              validationUri);
                            return;
                        }
                    }
                    else
                    {
                        // Resolving the referenced target entity may throw. An exception is
                        // treated the same as a null target: both log the missing-reference
                        // message and end the checks for this property.
                        try
                        {
                            if (property.RefEntity.TargetEntity == null)
                            {
                                returnValue = false;
                            }
                        }
                        catch (Exception)
                        {
                            returnValue = false;
                        }

                        if (!returnValue)
                        {
                            base.LogValidationResult(
                               validationResults,
                               GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】的参照实体不存在", property.Name)),
                               currentTarget,
                               validationUri);
                            return;
                        }
                    }

                    // Reaching this point means RefEntity and its TargetEntity are both non-null,
                    // so the display and additional field checks can use them. Each missing field
                    // logs its own result.
                    if (!string.IsNullOrEmpty(property.DisplayProperty))
                    {
                        bool result = PropertyExistInNonLinkProperties(property.DisplayProperty, property.RefEntity.TargetEntity);
                        if (!result)
                        {
                            base.LogValidationResult(
                                validationResults,
                                GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】的参照实体【{1}】中不包含显示字段【{2}】", property.Name, property.RefEntity.TargetEntity.FullName, property.DisplayProperty)),
                                currentTarget,
                                validationUri);
                        }
                    }
                    if (!string.IsNullOrEmpty(property.AdditionalProperty))
                    {
                        bool result = PropertyExistInNonLinkProperties(property.AdditionalProperty, property.RefEntity.TargetEntity);
                        if (!result)
                        {
                            base.LogValidationResult(
                                validationResults,
                                GetMessage(objectToValidate, validationUri, string.Format("属性【{0}】的参照实体【{1}】中不包含附加属性【{2}】", property.Name, property.RefEntity.TargetEntity.FullName, property.AdditionalProperty)),
                                currentTarget,
                                validationUri);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a non-link property of the entity has exactly this name, compared
        /// case-sensitively. For example, with properties Code (plain) and Owner (link), "Code"
        /// gives true and "Owner" gives false. An empty name or a null entity also gives false.
        /// </summary>
        private bool PropertyExistInNonLinkProperties(string propertyName, IPersistentEntityInfo entity)
        {
            if (string.IsNullOrEmpty(propertyName) || entity == null)
                return false;
            bool result = false;
            var props = entity.GetAllProperties();
            foreach (var p in props)
            {
                if (!(p is ILinkPropertyInfo) && p.Name == propertyName)
                {
                    result = true; break;
                }
            }
            return result;
        }
        #endregion 

    }
}
