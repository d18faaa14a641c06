/*
 * Declares validators for entity and property metadata, each paired with an attribute whose
 * DoCreateValidator returns a new validator instance. A validator receives the property value as
 * objectToValidate and the owning metadata object as currentTarget. Where a name must refer to
 * existing metadata, it resolves the name through Engine.TryGetObject and treats a null return as
 * missing. Problems are reported through LogValidationResult, using a message template from
 * ValidatorsResources. MetadataListValidator works differently: it runs, on each element of a
 * collection, the rule set that ValidationFactory builds for that element's runtime type, and adds
 * the element results to the same ValidationResults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using System.Text.RegularExpressions;
using System.Collections;

namespace VALRELIO.Runtime.Metadata.Validation.Validators
{
    /// <summary>
    /// 标识RootObject的名称字符串是否合法，即RootObject的属性如ID，Name是否合法
    /// 如果有Package.ID,Transation.NameField.ID等
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class MetadataRootObjectNameValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// The root object type, handed unchanged to every validator this attribute creates.
        /// </summary>
        private RootObjectType _type;

        public MetadataRootObjectNameValidatorAttribute(RootObjectType type)
        {
            _type = type;
        }

        /// <summary>
        /// targetType is not used; only the stored root object type configures the new validator.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new MetadataRootObjectNameValueValidator(_type);
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 其实现类为IsNotAbstractedTableExistValueValidator。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class IsNotAbstractedTableExistValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new IsNotAbstractedTableExistValueValidator();
        }
    }

    /// <summary>
    /// 表名字符串类型的校验器
    /// </summary>
    public class IsNotAbstractedTableExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.IsNotAbstractedTableExistValueValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Runs only for a non-abstract entity that keeps its own table and has a non-empty table
        /// name. Abstract entities, entities using the parent table, and empty or non-string values
        /// all pass without a lookup.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPersistentEntityInfo p = currentTarget as IPersistentEntityInfo;
            //如果为非抽象且不使用父表
            if (p != null && !p.IsAbstracted && !p.UseParentTable && !string.IsNullOrEmpty(objectToValidate as string))
            {
                // The value is looked up as an IDataTableInfo, and a null return counts as no such
                // table.
                IDataTableInfo table = Engine.TryGetObject<IDataTableInfo>(objectToValidate as string);

                // One result is logged, and the message gets no extra arguments.
                if (table == null)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }

    /// <summary>
    /// <see cref="IsAbstractedTableNameEmptyValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class IsAbstractedTableNameEmptyValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call; targetType is ignored.
            return new IsAbstractedTableNameEmptyValueValidator();
        }
    }

    /// <summary>
    /// 非抽象且不使用父表的实体，或允许子类使用本表的实体，表名不能为空
    /// </summary>
    public class IsAbstractedTableNameEmptyValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.IsAbstractedTableNameEmptyValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // The condition reduces to: AllowSubUseMyTable is set, or the entity is neither
            // abstract nor uses its parent table. For example, an abstract entity without
            // AllowSubUseMyTable passes with no table name, while the same entity with
            // AllowSubUseMyTable set needs one.
            IPersistentEntityInfo p = currentTarget as IPersistentEntityInfo;
            if (p != null && (!(p.IsAbstracted || p.AllowSubUseMyTable || p.UseParentTable) || p.AllowSubUseMyTable))
            {
                // The as-cast turns a non-string value into null, so such a value is reported the
                // same as an empty name.
                if (string.IsNullOrEmpty(objectToValidate as string))
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }

}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 标识符字符串类型的校验器基类<see cref="IdentificationStringValidator"/>
    /// </summary>
    public class IdentificationStringValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Returns true only for a non-empty string of at most 255 characters. The first character
        /// must be a letter a to z in either case or an underscore. The rest may be word characters
        /// or dollar signs. For example "_Order1" and "a$b" pass, while "1abc", "a-b" and any
        /// 256-character name fail.
        /// </summary>
        protected bool Identf(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;

            if (str.Length > 255)
                return false;

            //说明如果含有乱码，该识别出来的正则目前不支持
            Regex rex = new Regex("^[a-z_][\\w\\$]*$", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
            // In .NET, \w also matches non-ASCII letters and digits. Only the first character is
            // restricted to ASCII letters or underscore, so later characters may be, for example,
            // accented letters.
            return rex.IsMatch(str);
        }

        /// <summary>
        /// Empty or non-string values return at once, so this validator only judges the form of a
        /// present identifier.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (string.IsNullOrEmpty(objectToValidate as string))
            {
                //空的由非空校验控制
                return;
            }


            string idf = objectToValidate as string;
            if (!Identf(idf))
            {
                // The rejected identifier is the only message argument.
                this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,new string[] { idf }), currentTarget, validationUri);
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.IdentificationStringValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Failures are reported at Error level.
        /// </summary>
        public override ResultType Level
        {
            get
            {
                return ResultType.Error;
            }
        }
    }

    /// <summary>
    /// 标识符字符串类型的校验器<see cref="IdentificationStringValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Method |
                    AttributeTargets.Property |
                    AttributeTargets.Field,
                    AllowMultiple = false, Inherited = false)]
    public class IdentificationStringValidatorAttribute : ValueValidatorAttribute
    {
        /// <summary>
        /// The attribute may be applied once per member, on classes, methods, properties or fields,
        /// and each call returns a new validator.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new IdentificationStringValidator();
        }
    }
    /// <summary>
    /// 元数据集合（元数据列表）的简化校验器,根据集合对象动态获取其相应的规则集并执行相关校验。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class |
    AttributeTargets.Method |
    AttributeTargets.Property |
    AttributeTargets.Field,
    AllowMultiple = true, Inherited = false)]
    public sealed class MetadataListValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// The rule set name passed to MetadataListValidator. It is never null; the parameterless
        /// constructor stores an empty string.
        /// </summary>
        private string _targetRuleset;
        /// <summary>
        /// 初始化新的<see cref="MetadataListValidatorAttribute"/>类的新实例（此构造函数主要用于抽象类）。
        /// </summary>
        public MetadataListValidatorAttribute() : this(string.Empty) { }
        /// <summary>
        /// 初始化新的<see cref="MetadataListValidatorAttribute"/>类的新实例。
        /// </summary>
        /// <param name="targetRuleset"></param>
        public MetadataListValidatorAttribute(string targetRuleset)
        {
            // Rejecting null here guarantees the field always holds a string, though it may be
            // empty.
            if (targetRuleset == null)
                throw new ArgumentNullException("targetRuleset");
            _targetRuleset = targetRuleset;

        }


        /// <summary>
        /// targetType is ignored, because the element types are only known when the collection is
        /// validated.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new MetadataListValidator(_targetRuleset);
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 其实现类见<see cref="ParentEntityAbstractValueValidator"/>
  /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class ParentEntityAbstractValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new ParentEntityAbstractValueValidator();
        }
    }

    /// <summary>
    /// 抽象实体的父类要求为抽象<see cref="ParentEntityAbstractValueValidatorDefaultMessageTemplate"/>
    /// </summary>
    public class ParentEntityAbstractValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.ParentEntityAbstractValueValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Applies only when the entity itself is abstract. The value is then taken as the parent
        /// entity's name. A parent that resolves and is not abstract is reported. A name that does
        /// not resolve, or a child that is not abstract, produces no result here.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPersistentEntityInfo p = currentTarget as IPersistentEntityInfo;
            //父类ParentEntity模型配置的属性通过名称查找

            if (objectToValidate != null
                && p != null
                && p.IsAbstracted
                )
            {
                // A value that is not a string becomes null before the lookup.
                string name = objectToValidate as string;
                IPersistentEntityInfo pParent = Engine.TryGetObject<IPersistentEntityInfo>(name);
                if (pParent != null && !pParent.IsAbstracted)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }

            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 其实现类为<see cref="EntityNameExistValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class EntityNameExistValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new EntityNameExistValueValidator();
        }
    }

    /// <summary>
    /// 配置的实体必须存在<see cref="EntityNameExistValueValidatorDefaultMessageTemplate"/>
    /// </summary>
    public class EntityNameExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.EntityNameExistValueValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Reports a non-empty name that does not resolve to an IPersistentEntityInfo, passing the
        /// name as the message argument. Null, empty or non-string values pass.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {

            if (!string.IsNullOrEmpty(objectToValidate as string))
            {
                string name = objectToValidate as string;
                IPersistentEntityInfo p = Engine.TryGetObject<IPersistentEntityInfo>(name);
                if (p == null)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[] {name}), currentTarget, validationUri);
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 集合对象的校验器,根据集合对象动态获取其相应的规则集并执行相关校验。
    /// </summary>
    public class MetadataListValidator : Validator
    {
        /// <summary>
        /// The rule set name given to ValidationFactory for each element type.
        /// </summary>
        private string _ruleSet;

        /// <summary>
        /// 初始化新的<see cref="MetadataListValidator"/>类的新实例。
        /// </summary>
        public MetadataListValidator() : this(string.Empty) { }
        /// <summary>
        /// 初始化新的<see cref="MetadataListValidator"/>类的新实例。
        /// </summary>
        public MetadataListValidator(string ruleset) : base(null, null) { _ruleSet = ruleset;  }


        /// <summary>
        /// Accepts only an IEnumerable value; null and non-enumerable values, as well as null
        /// elements, are skipped. This validator logs nothing of its own, and every result comes
        /// from the element validators.
        /// </summary>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null)
            {
                IEnumerable values = objectToValidate as IEnumerable;
                if (values != null)
                {
                    // Caches one validator per runtime type for this call only. A list of 100
                    // elements of two types therefore creates two validators, and the cache starts
                    // empty again on the next call.
                    Dictionary<Type, Validator> validators = new Dictionary<Type, Validator>();
                    foreach (object value in values)
                        if (value != null)
                        {
                            // The element's runtime type, not the declared element type, selects
                            // the rules, so different subclasses in one list each get their own
                            // rule set.
                            Type t = value.GetType();
                            Validator v;
                            if (!validators.TryGetValue(t, out v))
                            {
                                v = ValidationFactory.CreateValidator(t, _ruleSet);
                                validators.Add(t, v);
                            }
                            // Each element's results are added to the caller's validationResults.
                            v.Validate(value, validationResults);
                        }
                }
            }

        }
        /// <summary>
        /// The template is null because this validator never reports a failure itself.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return null; }
        }
    }

    /// <summary>
    /// 其实现类为PersistentEntityPropertiesValueValidator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PersistentEntityPropertiesValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new PersistentEntityPropertiesValueValidator();
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 持久化实体属性引用的关系是否存在
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class RelationExistValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new RelationExistValueValidator();
        }
    }
    /// <summary>
    /// 持久化实体属性引用的关系是否存在
    /// </summary>

    public class RelationExistValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.RelationExistValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // Only a MetadataList<IPropertyInfo> is checked; any other value produces nothing.
            // Non-link properties in the list are skipped.
            MetadataList<IPropertyInfo> properties = objectToValidate as MetadataList<IPropertyInfo>;
            if (properties != null)
            {
                foreach (IPropertyInfo p in properties)
                {
                    if (p is ILinkPropertyInfo)
                    {
                        string name = (p as ILinkPropertyInfo).RelationName;
                        // The lookup uses the overload without a type argument and takes only the
                        // relation name.
                        if (Engine.TryGetObject(name) == null)
                        {
                            // One result is logged per link property whose relation is not found,
                            // with that property's name as the argument. Two such properties give
                            // two results.
                            this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[] { p.Name }), currentTarget, validationUri);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 持久化实体的属性不能为空，也不能是查询属性
    /// </summary>
    public class PersistentEntityPropertiesValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentEntityPropertiesValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // A value that is not a MetadataList<IPropertyInfo> is ignored.
            MetadataList<IPropertyInfo> properties = objectToValidate as MetadataList<IPropertyInfo>;
            if (properties != null)
            {
                foreach (IPropertyInfo p in properties)
                {
                    // Logs for each element that is null, or that is a query property while being
                    // neither a link nor a persistent property. A query property that also
                    // implements ILinkPropertyInfo or IPersistentPropertyInfo passes.
                    if (!(p is ILinkPropertyInfo) && !(p is IPersistentPropertyInfo)
                        && (p == null || p is IQueryPropertyInfo))
                    {
                        // The message has no arguments, and one result is logged per offending
                        // element.
                        this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 其实现类为<see cref="QueryEntityPropertiesValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class QueryEntityPropertiesValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new QueryEntityPropertiesValueValidator();
        }
    }

    /// <summary>
    /// 查询实体属性必须是持久化属性或者关系
    /// </summary>
    public class QueryEntityPropertiesValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.QueryEntityPropertiesValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            MetadataList<IPropertyInfo> properties = objectToValidate as MetadataList<IPropertyInfo>;
            if (objectToValidate != null)
            {
                foreach (IPropertyInfo p in properties)
                {
                    if (p.GetType() == typeof(PropertyInfo)
                        && p.GetType() == typeof(QueryPropertyInfo))
                    {
                        this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// <see cref="DataTypeIsConllectionValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class DataTypeIsConllectionValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new DataTypeIsConllectionValueValidator();
        }
    }

    /// <summary>
    /// 属性数据类型为集合
    /// </summary>
    public class DataTypeIsConllectionValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.DataTypeIsConllectionValueValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Any value that is not a DataType is ignored.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null && objectToValidate is DataType)
            {
                DataType dt = objectToValidate as DataType;
                // DataDict, String and VALRELIOEnum types return early and pass, whatever
                // IsCollection says.
                if (dt.BasicType == BasicDataType.DataDict
                    ||dt.BasicType ==BasicDataType.String
                    || dt.BasicType == BasicDataType.VALRELIOEnum)
                {
                    return;
                }
                // Any other basic type is reported when IsCollection is true; for example, a
                // collection of Int32 is reported.
                if (dt.IsCollection)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// <see cref="PropertyIsMultilingualValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PropertyIsMultilingualValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new PropertyIsMultilingualValueValidator();
        }
    }

    /// <summary>
    /// 属性为多语言属性     
    /// </summary>
    public class PropertyIsMultilingualValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PropertyIsMultilingualValueValidatorDefaultMessageTemplate; }
        }

        /// <summary>
        /// Needs both an IPropertyInfo target and a DataType value; otherwise nothing is checked.
        /// </summary>
        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPropertyInfo p = currentTarget as IPropertyInfo;
            DataType dt = objectToValidate as DataType;
            if (objectToValidate != null && p != null && dt!=null)
            {
                // Any exception raised while reading these members is caught and ignored, and no
                // result is logged.
                try
                {
                    // Compares against the full name "System.String". A multilingual Int32
                    // property is reported, a multilingual string property is not, and a
                    // non-multilingual property always passes.
                    if (p.IsMultilingual && dt.BasicRuntimeTypeName != typeof(string).FullName)
                    {
                        this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
                catch { }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// <see cref="PersistentDataTypeValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PersistentDataTypeValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new PersistentDataTypeValueValidator();
        }
    }

    /// <summary>
    /// 持久化属性的数据类型支持基本数据类型（或基本数据类型的列表)
    /// </summary>
    public class PersistentDataTypeValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentDataTypeValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            if (objectToValidate != null && objectToValidate is DataType)
            {
                DataType dt = objectToValidate as DataType;
                // A DataType passes when _BasicTypeCode.IsSimpleType accepts its basic type, or
                // when that type is DataDict; any other basic type is reported. Non-DataType
                // values are ignored.
                if (!_BasicTypeCode.IsSimpleType(dt.BasicType)&& dt.BasicType!=BasicDataType.DataDict)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// <see cref="PersistentDataTypeUnicodeValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PersistentDataTypeUnicodeValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new PersistentDataTypeUnicodeValueValidator();
        }
    }

    /// <summary>
    /// 持久化属性的数据类型如果为多语言属性，则数据类型的UNICODE值只能配置为true
    /// </summary>
    public class PersistentDataTypeUnicodeValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentDataTypeUnicodeValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            IPropertyInfo p = currentTarget as IPropertyInfo;
            // The validated value is the Unicode flag, and currentTarget is the property that owns
            // it. Non-multilingual properties and non-bool values are skipped.
            if (objectToValidate != null && objectToValidate is bool
                && p != null && p.IsMultilingual)
            {
                bool unicode = (bool)objectToValidate;
                // Only false is reported, so a multilingual property with Unicode true passes.
                if (!unicode)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }

}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// <see cref="PersistentScaleValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PersistentScaleValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call.
            return new PersistentScaleValueValidator();
        }
    }

    /// <summary>
    /// 持久化属性的数据类型为小数时，Scale不能为负且必须小于长度
    /// </summary>
    public class PersistentScaleValueValidator : AbstractMetadataValidator
    {
        protected override string DefaultMessageTemplate
        {
            get { return ValidatorsResources.PersistentScaleValueValidatorDefaultMessageTemplate; }
        }

        protected override void DoValidate(object objectToValidate,
            object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // The as-cast is to the concrete PersistentPropertyInfo class, so other
            // IPersistentPropertyInfo implementations are skipped.
            IPersistentPropertyInfo pro = currentTarget as PersistentPropertyInfo;
            if (objectToValidate != null && objectToValidate is int && pro != null)
            {
                int scale = (int)objectToValidate;
                BasicDataType code = ((IPropertyInfo)pro).DataType.BasicType;
                // Scale is checked only for decimal properties; any other basic type returns
                // without a result.
                if (code != BasicDataType.Decimal)
                {
                    return;
                }
                // Requires 0 <= scale < Length. With Length 10, a scale of 2 passes, while 10 or
                // -1 is reported.
                if (scale < 0 || scale >= pro.Length)
                {
                    this.LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 其实现类为<see cref="EntityKeyExistValueValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class EntityKeyExistValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Returns a new instance on every call and ignores targetType.
            return new EntityKeyExistValueValidator();
        }
    }
}
