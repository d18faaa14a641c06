/*
 * Checks that each link property of a persistent entity is the endpoint of at most one relation.
 * For every link property in the property list, it walks all relation root objects and counts the
 * relations whose source or destination entity and property names match this entity's full name
 * and the property's name. A count above one logs one result for that property.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 关联属性值验证
    ///  一对一或者一对多 ，
    ///  被关联属性（destination）
    ///  源属性（source）
    ///  只能有一个， 即最多一个被关联属性 （destination） 和 最多一个源属性 （source）
    ///  多对一，不存在此问题 
    /// </summary>
    public class LinkPropertyValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.LinkPropertyValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            //PropertyList
            MetadataList<IPropertyInfo> properties = objectToValidate as MetadataList<IPropertyInfo>;
            // objectToValidate is expected to be the entity's property list, and currentTarget the
            // entity that owns it.
            if (objectToValidate != null && currentTarget is IPersistentEntityInfo)
            {
                // The entity's FullName is compared with the entity names stored on each relation.
                var metadataObject = currentTarget as IRootMetadataObject;
                
                foreach(var linkPropertyInfo in properties)
                {
                    if (linkPropertyInfo is ILinkPropertyInfo)
                    {
                        // The counter is reset for each link property, so matches never carry over
                        // from one property to the next.
                        int i = 0;

                        // The callback never sets cancel, so every relation is visited. A relation
                        // whose source and destination both name this entity and property adds 2
                        // on its own.
                        Engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) =>
                        {
                            IRelationInfo relationInfo = rootObject as IRelationInfo;
                            if (relationInfo.SourceEntityName == metadataObject.FullName
                             && relationInfo.SourcePropertyName == linkPropertyInfo.Name)
                            {
                                i++;
                            }
                            if (relationInfo.DestinationEntityName == metadataObject.FullName
                             && relationInfo.DestinationPropertyName == linkPropertyInfo.Name)
                            {
                                i++;
                            }
                        }, RootObjectType.Relation);

                        // For example, if one relation uses the property as its source and another
                        // uses it as its destination, i becomes 2 and an error is logged.
                        if (i > 1)
                        {
                            LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, linkPropertyInfo.Name), currentTarget, validationUri);
                        }
                    }
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class LinkPropertyValidatorAttribute : ValidatorAttribute
    {
        #region Overrides of ValidatorAttribute

        /// <summary>
        /// Returns a new LinkPropertyValueValidator, even though the attribute's name differs from
        /// the validator's.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new LinkPropertyValueValidator();
        }

        #endregion
    }
}
