/*
 * Checks a query filter's compare value against the data type of the query property that the
 * filter names. DoValidate finds that property by name in the filter's parent query entity. It
 * accepts the value when it equals an enum item's Value for an enum-typed property, or when
 * Convert.ChangeType can turn it into the runtime type of a simple type. IsNull and IsNotNull
 * filters pass without any value, and every other unaccepted case logs one result.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Enums;


namespace VALRELIO.Runtime.Metadata.Validation.Validators.Query
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class FixedFilterCompareValueValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new FixedFilterCompareValueValueValidator();
        }
    }

    public class FixedFilterCompareValueValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ValidatorsResources.FixedFilterCompareValueValueValidatorDefaultMessageTemplate;
            }
        }
        /// <summary>
        /// The value is rejected unless a branch below sets isLegal, so a null value, a property
        /// name not found in the query entity, and a type that is neither an enum nor a simple type
        /// each end in one logged result.
        /// </summary>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (currentTarget is IFilterInfo)
            {
                IFilterInfo filter = currentTarget as IFilterInfo;
                string compareValue = objectToValidate as string;
                bool isLegal = false;
                var msgParam = string.Empty;
                // These two operators take no compare value, so any value passes, null included.
                if (filter.Operator == Operator.IsNotNull ||
                    filter.Operator == Operator.IsNull)
                {
                    isLegal = true;
                }
                else
                {
                    if (objectToValidate != null)
                    {
                        var propertyName = filter.QueryPropertyName;
                        var queryEntity = filter.GetParent<IQueryEntityInfo>();
                        var property = queryEntity.Properties.FirstOrDefault(p => p.Name == propertyName);
                        if (property != null)
                        {
                            var dataType = property.DataType;
                            if (dataType.BasicType == BasicDataType.VALRELIOEnum)
                            {
                                // Matching uses string equality on each item's Value: with items
                                // "1" and "2", the compare value "3" finds no match and is logged.
                                EnumInfo enumInfo = this.Engine.GetObject<EnumInfo>(dataType.FullTypeName);
                                foreach (var item in enumInfo.Items)
                                {
                                    if (item.Value == compareValue)
                                    {
                                        isLegal = true;
                                        break;
                                    }
                                }
                            }
                            else if (_BasicTypeCode.IsSimpleType(dataType.BasicType))
                            {
                                var type = dataType.BasicRuntimeType;
                                // Convert.ChangeType needs the target type to implement
                                // IConvertible; without it isLegal stays false and msgParam stays
                                // empty.
                                var dateInterface = type.GetInterface("IConvertible");
                                if (dateInterface != null)
                                {
                                    try
                                    {
                                        // Set before the conversion so the message can name the
                                        // target type, such as "System.Int32", even when the
                                        // conversion throws.
                                        msgParam = type.ToString();
                                        // The converted result is discarded, because only whether
                                        // the call throws matters. For an Int32 property "12"
                                        // passes, while "abc" throws, the empty catch leaves
                                        // isLegal false, and the value is logged.
                                        Convert.ChangeType(objectToValidate, type);
                                        isLegal = true;
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
                if (!isLegal)
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,objectToValidate as string,msgParam), currentTarget, validationUri);
                }
            }
        }
    }
}
