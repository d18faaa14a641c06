/*
 * Supplies default message templates for metadata validators as static read-only string
 * properties. Each getter joins the constant Prefix "MetadataValidation|" with a fixed literal to
 * form a resource key. It then returns ResourceBundleManager.GetString for that key unchanged. No
 * result is stored, so every read performs a fresh lookup. The properties share no state beyond
 * the prefix constant and can be read in any order.
 */
using System.Text;

namespace VALRELIO.Runtime.Metadata.Validation.ValidatorUtils
{
    /// <summary>
    /// Holds no instance data: every member is static or const, so an instance adds nothing, and
    /// callers use the type name directly, e.g.
    /// ValidatorsResources.ResultMapNameValidatorDefaultMessageTemplate.
    /// </summary>
    public class ValidatorsResources
    {
        /// <summary>
        /// 前缀
        /// </summary>
        public const string Prefix = "MetadataValidation|";

        /// <summary>
        /// 特定键值用于RelationExistValueValidator
        /// </summary>
        public static string RelationExistValueValidatorDefaultMessageTemplate
        {
            // Reads the entry
            // "MetadataValidation|RelationExistValueValidatorDefaultMessageTemplate". The key is a
            // constant expression, so it never varies. The lookup still runs on every read because
            // no field keeps the result.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "RelationExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于LinkPropertyColumnNotNullValidator
        /// </summary>
        public static string LinkPropertyColumnNotNullValidatorDefaultMessageTemplate
        {
            // Trace of the key: Prefix "MetadataValidation|" plus the literal gives
            // "MetadataValidation|LinkPropertyColumnNotNullValidatorDefaultMessageTemplate". The
            // literal, not the property name, decides which bundle entry is returned.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyColumnNotNullValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于SourcePropertyNameExistValidator
        /// </summary>
        public static string SourcePropertyNameExistValidatorDefaultMessageTemplate
        {
            // Returns GetString's result for
            // "MetadataValidation|SourcePropertyNameExistValidatorDefaultMessageTemplate" as is.
            // Renaming this property leaves the key untouched, so the literal must be edited
            // separately to move the lookup.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "SourcePropertyNameExistValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于LinkPropertyValueValidator
        /// </summary>
        public static string LinkPropertyValueValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|LinkPropertyValueValidatorDefaultMessageTemplate". The
            // bundle must hold an entry under exactly this prefixed name for the template to come
            // from it.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于OneToManyIsBidirectionalValueValidator
        /// </summary>
        public static string OneToManyIsBidirectionalNotTrueValueValidatorDefaultMessageTemplate
        {
            // The key
            // "MetadataValidation|OneToManyIsBidirectionalNotTrueValueValidatorDefaultMessageTemplate"
            // contains "NotTrue", following this property's name rather than the validator named
            // in the summary.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "OneToManyIsBidirectionalNotTrueValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于EntityNameExistValueValidator
        /// </summary>
        public static string EntityNameExistValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|EntityNameExistValueValidatorDefaultMessageTemplate".
            // With no backing field, two reads make two GetString calls, and each returns whatever
            // the bundle gives at that moment.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityNameExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PersistentPropertyColumnNameSuffixValidator
        /// </summary>
        public static string PersistentPropertyColumnNameSuffixValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|PersistentPropertyColumnNameSuffixValidatorDefaultMessageTemplate".
            // Prefix comes first, so every key here starts with "MetadataValidation|" and stays
            // apart from bundle keys without that head.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentPropertyColumnNameSuffixValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于IsAbstractedTableNameEmptyValueValidator 
        /// </summary>
        public static string IsAbstractedTableNameEmptyValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|IsAbstractedTableNameEmptyValueValidatorDefaultMessageTemplate"
            // and hands the result straight back to the caller without checking or trimming it.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IsAbstractedTableNameEmptyValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IsNotAbstractedTableExistValueValidator
        /// </summary>
        public static string IsNotAbstractedTableExistValueValidatorDefaultMessageTemplate
        {
            // The property name says "IsNotAbstracted", but the literal is
            // "IsAbstractedTableExistValueValidatorDefaultMessageTemplate". The entry read is
            // therefore
            // "MetadataValidation|IsAbstractedTableExistValueValidatorDefaultMessageTemplate", and
            // the bundle must carry that name.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IsAbstractedTableExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于SubEntityTableNotExistValidator
        /// </summary>
        public static string SubEntityTableNotExistValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|SubEntityTableNotExistValidatorDefaultMessageTemplate".
            // Nothing here inspects or transforms the returned text.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "SubEntityTableNotExistValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于SubEntityUseParentTableValueValidator 
        /// </summary>
        public static string SubEntityUseParentTableValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|SubEntityUseParentTableValueValidatorDefaultMessageTemplate".
            // Like every property in this class it has no setter, so callers cannot replace the
            // template through this type.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "SubEntityUseParentTableValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于UseParentTableOrAllowSubUseMyTableValidator 
        /// </summary>
        public static string UseParentTableOrAllowSubUseMyTableValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|UseParentTableOrAllowSubUseMyTableValidatorDefaultMessageTemplate"
            // anew on each access.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "UseParentTableOrAllowSubUseMyTableValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于EntityMonopolizeTableValidator
        /// </summary>
        public static string EntityMonopolizeTableValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|EntityMonopolizeTableValidatorDefaultMessageTemplate".
            // Here the literal matches the property name, so the property name alone shows which
            // entry is read.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityMonopolizeTableValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于ParentEntityAbstractValueValidator
        /// </summary>
        public static string ParentEntityAbstractValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|ParentEntityAbstractValueValidatorDefaultMessageTemplate"
            // and returns GetString's value untouched.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ParentEntityAbstractValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于DestinationPropertyNameValueValidator
        /// </summary>
        public static string DestinationPropertyNameValueValidatorDefaultMessageTemplate
        {
            // Key built as "MetadataValidation|" +
            // "DestinationPropertyNameValueValidatorDefaultMessageTemplate". Only the literal half
            // differs from its neighbours.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DestinationPropertyNameValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于TableColumnNameExistValueValidator
        /// </summary>
        public static string TableColumnNameExistValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|TableColumnNameExistValueValidatorDefaultMessageTemplate".
            // Callers that need the same text twice can hold the returned string instead of paying
            // for a second lookup.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableColumnNameExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于TableISortColumnOrderNoValueValidator
        /// </summary>
        public static string TableISortColumnOrderNoValueValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|TableISortColumnOrderNoValueValidatorDefaultMessageTemplate",
            // with "ISort" kept exactly as written in the literal.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableISortColumnOrderNoValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于TableFKRefColumnNameExistValueValidator
        /// </summary>
        public static string TableFKRefColumnNameExistValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|TableFKRefColumnNameExistValueValidatorDefaultMessageTemplate".
            // The uppercase "FK" is part of the key text and must match the bundle entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableFKRefColumnNameExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ForeignKeyMasterTableNameExistValueValidator
        /// </summary>
        public static string ForeignKeyMasterTableNameExistValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|ForeignKeyMasterTableNameExistValueValidatorDefaultMessageTemplate"
            // on every read.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ForeignKeyMasterTableNameExistValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于EventOperationValidator 
        /// </summary>
        public static string EventOperationValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|EventOperationValidatorDefaultMessageTemplate". This
            // key and the next one differ only by "Args", so each literal must be kept distinct.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EventOperationValidatorDefaultMessageTemplate"); }
        }



        /// <summary>
        /// 特定键值用于EventOperationArgsValidator 
        /// </summary>
        public static string EventOperationArgsValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|EventOperationArgsValidatorDefaultMessageTemplate". It is
            // separate from the EventOperation entry above even though the names overlap.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EventOperationArgsValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于TableIColumnIsMultilingualValueValidator
        /// </summary>
        public static string TableIColumnIsMultilingualValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|TableIColumnIsMultilingualValueValidatorDefaultMessageTemplate"
            // and returns it directly.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableIColumnIsMultilingualValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于TableIColumnMapInfoValueValidator
        /// </summary>
        public static string TableIColumnMapInfoValueValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|TableIColumnMapInfoValueValidatorDefaultMessageTemplate". Like
            // the line above it, the key keeps the "TableIColumn" spelling.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableIColumnMapInfoValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyNameValueValidator
        /// </summary>
        public static string PropertyNameValueValidatorValidatorDefaultMessageTemplate
        {
            // The literal repeats "Validator", giving
            // "MetadataValidation|PropertyNameValueValidatorValidatorDefaultMessageTemplate". This
            // matches the property name, and the bundle entry must use the same doubled form.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyNameValueValidatorValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryParameterNameValueValidator
        /// </summary>
        public static string QueryParameterNameValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|QueryParameterNameValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryParameterNameValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryPropertyNameIsFilterableValueValidator
        /// </summary>
        public static string QueryPropertyNameIsFilterableValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|QueryPropertyNameIsFilterableValueValidatorDefaultMessageTemplate".
            // It pairs with the IsSortable key below, and both share the QueryPropertyName stem.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryPropertyNameIsFilterableValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryPropertyNameIsSortableValueValidator
        /// </summary>
        public static string QueryPropertyNameIsSortableValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|QueryPropertyNameIsSortableValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryPropertyNameIsSortableValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryPropertiesIsCisiableValueValidator
        /// </summary>
        public static string QueryPropertiesIsCisiableValueValidatorValidatorDefaultMessageTemplate
        {
            // The key is
            // "MetadataValidation|QueryPropertiesIsCisiableValueValidatorValidatorDefaultMessageTemplate",
            // spelled exactly as the property, including "Cisiable" and the doubled "Validator".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryPropertiesIsCisiableValueValidatorValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PersistentEntityPropertiesValueValidator
        /// </summary>
        public static string PersistentEntityPropertiesValueValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|PersistentEntityPropertiesValueValidatorDefaultMessageTemplate"
            // with a fresh GetString call.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentEntityPropertiesValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryEntityPropertiesValueValidator
        /// </summary>
        public static string QueryEntityPropertiesValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|QueryEntityPropertiesValueValidatorDefaultMessageTemplate". It
            // mirrors the Persistent key above but is a separate entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryEntityPropertiesValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于IdentificationStringValidator
        /// </summary>
        public static string IdentificationStringValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|IdentificationStringValidatorDefaultMessageTemplate".
            // Several later keys extend this stem with IsKey, keyword or BI suffixes, and each is
            // its own entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于DataTypeIsConllectionValueValidator 
        /// </summary>
        public static string DataTypeIsConllectionValueValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|DataTypeIsConllectionValueValidatorDefaultMessageTemplate",
            // using the "Conllection" spelling as written.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DataTypeIsConllectionValueValidatorDefaultMessageTemplate"); }
        }




        /// <summary>
        /// 特定键值用于PropertyIsMultilingualValueValidator
        /// </summary>
        public static string PropertyIsMultilingualValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|PropertyIsMultilingualValueValidatorDefaultMessageTemplate" and
            // returns it unchanged.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyIsMultilingualValueValidatorDefaultMessageTemplate"); }
        }



        /// <summary>
        /// 特定键值用于PersistentDataTypeValueValidator
        /// </summary>
        public static string PersistentDataTypeValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|PersistentDataTypeValueValidatorDefaultMessageTemplate". The
            // Unicode variant below uses a longer, distinct key.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentDataTypeValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PersistentDataTypeUnicodeValueValidator
        /// </summary>
        public static string PersistentDataTypeUnicodeValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|PersistentDataTypeUnicodeValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentDataTypeUnicodeValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于PersistentScaleValueValidator
        /// </summary>
        public static string PersistentScaleValueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|PersistentScaleValueValidatorDefaultMessageTemplate".
            // It is distinct from the ColumnScale key further down.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentScaleValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyMappingEntityAliasValueValidator
        /// </summary>
        public static string PropertyMappingEntityAliasValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|PropertyMappingEntityAliasValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyMappingEntityAliasValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyMappingPropertyNameNotExistValueValidator
        /// </summary>
        public static string PropertyMappingPropertyNameNotExistValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|PropertyMappingPropertyNameNotExistValueValidatorDefaultMessageTemplate".
            // The similar "Notlegal" key later in the class is a different entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyMappingPropertyNameNotExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于EntityKeyExistValueValidator
        /// </summary>
        public static string EntityKeyExistValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|EntityKeyExistValueValidatorDefaultMessageTemplate". The
            // Repeat and NotNull keys below share the EntityKey stem.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityKeyExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyDataTypeAndDbTypeValueValidator
        /// </summary>
        public static string PropertyDataTypeAndDbTypeValueValidatorDefaultMessageTemplate
        {
            // Key:
            // "MetadataValidation|PropertyDataTypeAndDbTypeValueValidatorDefaultMessageTemplate",
            // returned straight from GetString.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyDataTypeAndDbTypeValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PersistentPropertyValueValidator
        /// </summary>
        public static string PersistentPropertyValueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|PersistentPropertyValueValidatorDefaultMessageTemplate"
            // on every access.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentPropertyValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于QueryPropertyValueValidator
        /// </summary>
        public static string QueryPropertyValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|QueryPropertyValueValidatorDefaultMessageTemplate", the
            // query counterpart of the key above.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryPropertyValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于ColumnScaleValueValidator 
        /// </summary>
        public static string ColumnScaleValueValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|ColumnScaleValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ColumnScaleValueValidatorDefaultMessageTemplate"); }
        }



        /// <summary>
        /// 特定键值用于ColumnLengthValueValidator 
        /// </summary>
        public static string ColumnLengthValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|ColumnLengthValueValidatorDefaultMessageTemplate". It is
            // separate from the PersistentLength key below.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ColumnLengthValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于FixedFilterCompareValueValueValidator 
        /// </summary>
        public static string FixedFilterCompareValueValueValidatorDefaultMessageTemplate
        {
            // Key:
            // "MetadataValidation|FixedFilterCompareValueValueValidatorDefaultMessageTemplate",
            // with "Value" appearing twice in a row exactly as written.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "FixedFilterCompareValueValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于 PersistentLengthValueValidator 
        /// </summary>
        public static string PersistentLengthValueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|PersistentLengthValueValidatorDefaultMessageTemplate".
            // It is distinct from PersistentPropertyLengthValidator further down.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentLengthValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于EntityRegexValueValidator 
        /// </summary>
        public static string EntityRegexValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|EntityRegexValueValidatorDefaultMessageTemplate" and
            // passes it back as is.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityRegexValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于EntityRangeValueValidator 
        /// </summary>
        public static string EntityRangeValueValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|EntityRangeValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityRangeValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于ServiceArgsTypeValidatorTemplate
        /// </summary>
        public static string ServiceArgsTypeValidatorDefaultMessageTemplate
        {
            // The key follows the property name,
            // "MetadataValidation|ServiceArgsTypeValidatorDefaultMessageTemplate", rather than the
            // name in the summary.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ServiceArgsTypeValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于MetadataRootObjectNameValueValidator
        /// </summary>
        public static string MetadataRootObjectNameValueValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|MetadataRootObjectNameValueValidatorDefaultMessageTemplate". The
            // literal's own "Metadata" word comes after the prefix's "MetadataValidation|".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "MetadataRootObjectNameValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PersistentEntityColumnValueValidator
        /// </summary>
        public static string PersistentEntityColumnValueValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|PersistentEntityColumnValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentEntityColumnValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于PropertyDataTypeFullTypeNameExistValueValidator
        /// </summary>
        public static string PropertyDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|PropertyDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate".
            // It differs from DataTypeFullTypeNameValueValidator below by both stem and "Exist".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于EntityKeyRepeatValueValidator 
        /// </summary>
        public static string EntityKeyRepeatValueValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|EntityKeyRepeatValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityKeyRepeatValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于DataTypeFullTypeNameValueValidator
        /// </summary>
        public static string DataTypeFullTypeNameValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|DataTypeFullTypeNameValueValidatorDefaultMessageTemplate"
            // with a new GetString call each time.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DataTypeFullTypeNameValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于LinkPropertyColumnNotEmptyValidator
        /// </summary>
        public static string LinkPropertyColumnNotEmptyValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|LinkPropertyColumnNotEmptyValidatorDefaultMessageTemplate".
            // It is a different entry from the NotNull key near the top, though the stems match.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyColumnNotEmptyValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于LinkPropertyColumnNameSuffixValidatorDefaultMessageTemplate
        /// </summary>
        public static string LinkPropertyColumnNameSuffixValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|LinkPropertyColumnNameSuffixValidatorDefaultMessageTemplate".
            // This is the link-property counterpart of the persistent-property suffix key.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyColumnNameSuffixValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于EntityKeyNotNullValueValidator
        /// </summary>
        public static string EntityKeyNotNullValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|EntityKeyNotNullValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityKeyNotNullValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于NameUpperValueValidator 
        /// </summary>
        public static string NameUpperValueValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|NameUpperValueValidatorDefaultMessageTemplate" and
            // returns the bundle's text directly.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "NameUpperValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于QueryJoinsValueValidator 
        /// </summary>
        public static string QueryJoinsValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|QueryJoinsValueValidatorDefaultMessageTemplate". The
            // QueryJoinsAlias key below extends this stem.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryJoinsValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyMappingPropertyNameNotlegalValueValidator
        /// </summary>
        public static string PropertyMappingPropertyNameNotlegalValueValidatorDefaultMessageTemplate
        {
            // Key:
            // "MetadataValidation|PropertyMappingPropertyNameNotlegalValueValidatorDefaultMessageTemplate",
            // with the lowercase "legal" kept as written.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyMappingPropertyNameNotlegalValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于DTOMapDataTypeValueValidator
        /// </summary>
        public static string ResultMapDataTypeValueValidatorDefaultMessageTemplate
        {
            // The lookup follows the property name, not the summary, and reads
            // "MetadataValidation|ResultMapDataTypeValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapDataTypeValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ResultMapDataTypeIsConllectionValueValidator
        /// </summary>
        public static string ResultMapDataTypeIsConllectionValueValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|ResultMapDataTypeIsConllectionValueValidatorDefaultMessageTemplate".
            // This is the ResultMap form of the DataTypeIsConllection key.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapDataTypeIsConllectionValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于ResultMapDataTypeFullTypeNameValueValidator 
        /// </summary>
        public static string ResultMapDataTypeFullTypeNameValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|ResultMapDataTypeFullTypeNameValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapDataTypeFullTypeNameValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于ResultMapDataTypeFullTypeNameExistValueValidator
        /// </summary>
        public static string ResultMapDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|ResultMapDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate".
            // Only "Exist" separates it from the key above.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapDataTypeFullTypeNameExistValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ResultMapNameValidator
        /// </summary>
        public static string ResultMapNameValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|ResultMapNameValidatorDefaultMessageTemplate" on each
            // read.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapNameValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于ResultValueValidator
        /// </summary>
        public static string ResultValueValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|ResultValueValidatorDefaultMessageTemplate". The Unique
            // variant below is a separate entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultValueValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于ResultValueUniqueValidator
        /// </summary>
        public static string ResultValueUniqueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|ResultValueUniqueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultValueUniqueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ResultsNotNullValidator 
        /// </summary>
        public static string ResultsNotNullValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|ResultsNotNullValidatorDefaultMessageTemplate", with the
            // plural "Results" as written.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultsNotNullValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ResultDataTypeIsSampleValidator 
        /// </summary>
        public static string ResultDataTypeIsSampleValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|ResultDataTypeIsSampleValidatorDefaultMessageTemplate"
            // and returns it unchanged.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultDataTypeIsSampleValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ResultMapExistValidator 
        /// </summary>
        public static string ResultMapExistValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|ResultMapExistValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ResultMapExistValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于EventNameValidator
        /// </summary>
        public static string EventNameValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|EventNameValidatorDefaultMessageTemplate", looked up afresh
            // each time.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EventNameValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IdentificationStringIsKeyValidator
        /// </summary>
        public static string IdentificationStringIsKeyValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|IdentificationStringIsKeyValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringIsKeyValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于 PropertyNameExistValueValidator 
        /// </summary>
        public static string PropertyNameExistValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|PropertyNameExistValueValidatorDefaultMessageTemplate".
            // It is separate from SourcePropertyNameExist and the PropertyMapping keys.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyNameExistValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于PropertyNameAndPropertyDataTypeEqualValidator
        /// </summary>
        public static string PropertyNameAndPropertyDataTypeEqualValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|PropertyNameAndPropertyDataTypeEqualValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyNameAndPropertyDataTypeEqualValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyNameAndEntityNameEqualValidator 
        /// </summary>
        public static string PropertyNameEqualsEntityNameValueValidatorDefaultMessageTemplate
        {
            // The key follows the property name,
            // "MetadataValidation|PropertyNameEqualsEntityNameValueValidatorDefaultMessageTemplate",
            // not the form in the summary.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyNameEqualsEntityNameValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于StatementSqlValueStyleValidator 
        /// </summary>
        public static string StatementGSqlValueStyleValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|StatementGSqlValueStyleValidatorDefaultMessageTemplate".
            // The "GSql" spelling comes from the literal, and the bundle entry must match it.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "StatementGSqlValueStyleValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于QueryJoinsAliasValueValidator
        /// </summary>
        public static string QueryJoinsAliasValueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|QueryJoinsAliasValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryJoinsAliasValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PropertyExistSameColumnNameValidator
        /// </summary>
        public static string PropertyExistSameColumnNameValidatorValidatorDefaultMessageTemplate
        {
            // The key doubles "Validator":
            // "MetadataValidation|PropertyExistSameColumnNameValidatorValidatorDefaultMessageTemplate",
            // the same as the property name.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertyExistSameColumnNameValidatorValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于DefaultActivityUniqueValueValidator
        /// </summary>
        public static string DefaultActivityUniqueValueValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|DefaultActivityUniqueValueValidatorDefaultMessageTemplate".
            // "Default" appears both at the start and near the end of the literal.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DefaultActivityUniqueValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于RefMetadataObjectsValueValidator
        /// </summary>
        public static string RefMetadataObjectsValueValidatorDefaultMessageTemplate
        {
            // Looks up
            // "MetadataValidation|RefMetadataObjectsValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "RefMetadataObjectsValueValidatorDefaultMessageTemplate"); }
        }



        /// <summary>
        /// 特定键值用于 PropertiesValueValidator
        /// </summary>
        public static string PropertiesValueValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|PropertiesValueValidatorDefaultMessageTemplate" and
            // returns GetString's value.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PropertiesValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于RefEntitiesValueValidator
        /// </summary>
        public static string RefEntitiesValueValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|RefEntitiesValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "RefEntitiesValueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于BizFormPagesValueValidator
        /// </summary>
        public static string BizFormPagesValueValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|BizFormPagesValueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "BizFormPagesValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于BizPageViewInfoValueValidator
        /// </summary>
        public static string BizPageViewInfoValueValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|BizPageViewInfoValueValidatorDefaultMessageTemplate" on
            // each access.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "BizPageViewInfoValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于RuleEventsValidator 
        /// </summary>
        public static string RuleEventsValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|RuleEventsValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "RuleEventsValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于RulePropertyNameValidator 
        /// </summary>
        public static string RulePropertyNameValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|RulePropertyNameValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "RulePropertyNameValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于UniquePropertyNamesValidator 
        /// </summary>
        public static string UniquePropertyNamesValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|UniquePropertyNamesValidatorDefaultMessageTemplate",
            // returned unchanged.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "UniquePropertyNamesValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于DependencyPropertyNamesValidator 
        /// </summary>
        public static string DependencyPropertyNamesValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|DependencyPropertyNamesValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DependencyPropertyNamesValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于AggregationPropertyNameValidator
        /// </summary>
        public static string AggregationPropertyNameValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|AggregationPropertyNameValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "AggregationPropertyNameValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorDestinationEntity
        /// </summary>
        public static string LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorDestinationEntityDefaultMessageTemplate
        {
            // Looks up the longest key of its pair, ending in
            // "DestinationEntityDefaultMessageTemplate". The spelling "Constain" is kept as
            // written and must match the bundle entry.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorDestinationEntityDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorSourceEntity
        /// </summary>
        public static string LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorSourceEntityDefaultMessageTemplate
        {
            // Reads the SourceEntity twin of the key above. Only "Source" versus "Destination"
            // separates the two entries.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LinkPropertyAbstractRelationConstainAbstractEntityValueValidatorSourceEntityDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IdentificationStringIsCSKeywordValidator 
        /// </summary>
        public static string IdentificationStringIsCSKeywordValidatorDefaultMessageTemplate
        {
            // Key:
            // "MetadataValidation|IdentificationStringIsCSKeywordValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringIsCSKeywordValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IdentificationStringIsDBKeywordValidator 
        /// </summary>
        public static string IdentificationStringIsDBKeywordValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|IdentificationStringIsDBKeywordValidatorDefaultMessageTemplate".
            // Only "DB" separates it from the neighbouring keyword keys.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringIsDBKeywordValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IdentificationStringIsNhibernateKeywordValidator 
        /// </summary>
        public static string IdentificationStringIsNhibernateKeywordValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|IdentificationStringIsNhibernateKeywordValidatorDefaultMessageTemplate",
            // with "Nhibernate" cased as written.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringIsNhibernateKeywordValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于EntityLevelTableValidator 
        /// </summary>
        public static string EntityLevelTableValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|EntityLevelTableValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityLevelTableValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于LevelTableForeignKeyNotEmptyValidator 
        /// </summary>
        public static string LevelTableForeignKeyNotEmptyValidatorDefaultMessageTemplate
        {
            // Reads
            // "MetadataValidation|LevelTableForeignKeyNotEmptyValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LevelTableForeignKeyNotEmptyValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于LevelTableForeignKeyUniqueValidator 
        /// </summary>
        public static string LevelTableForeignKeyUniqueValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|LevelTableForeignKeyUniqueValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "LevelTableForeignKeyUniqueValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于EntityLevelSourceValidator 
        /// </summary>
        public static string EntityLevelSourceValueValidatorDefaultMessageTemplate
        {
            // The literal includes "Value", so the entry read is
            // "MetadataValidation|EntityLevelSourceValueValidatorDefaultMessageTemplate", matching
            // the property name.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "EntityLevelSourceValueValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于OffdesignMeasureNotEmptyValidator 
        /// </summary>
        public static string OffdesignMeasureNotEmptyValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|OffdesignMeasureNotEmptyValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "OffdesignMeasureNotEmptyValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于IdentificationStringBIKeywordValidator 
        /// </summary>
        public static string IdentificationStringBIKeywordValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|IdentificationStringBIKeywordValidatorDefaultMessageTemplate".
            // This key has no "Is" after the stem, unlike the keyword keys above.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IdentificationStringBIKeywordValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于MultilingualLengthValidator
        /// </summary>
        public static string MultilingualLengthValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|MultilingualLengthValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "MultilingualLengthValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// Follows the same pattern as its neighbours: a read-only static string whose getter
        /// performs one bundle lookup per read.
        /// </summary>
        public static string QueryPropertyLengthValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|QueryPropertyLengthValidatorDefaultMessageTemplate",
            // returned directly from GetString.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "QueryPropertyLengthValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于PersistentPropertyLengthValidatorDefaultMessageTemplate
        /// </summary>
        public static string PersistentPropertyLengthValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|PersistentPropertyLengthValidatorDefaultMessageTemplate".
            // It is separate from PersistentLengthValueValidator above.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PersistentPropertyLengthValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于GroupRefDimsValidator 
        /// </summary>
        public static string GroupRefDimsValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|GroupRefDimsValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "GroupRefDimsValidatorDefaultMessageTemplate"); }
        }




        /// <summary>
        /// 特定键值用于DataDictPropertyLengthValidator 
        /// </summary>
        public static string DataDictPropertyLengthValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|DataDictPropertyLengthValidatorDefaultMessageTemplate"
            // on every read.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "DataDictPropertyLengthValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ParentPropertyColumnsValidator 
        /// </summary>
        public static string ParentPropertyColumnsValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|ParentPropertyColumnsValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ParentPropertyColumnsValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于UseParentTableColumnsValidator 
        /// </summary>
        public static string UseParentTableColumnsValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|UseParentTableColumnsValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "UseParentTableColumnsValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于TableNameRepeatValidator 
        /// </summary>
        public static string TableNameRepeatValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|TableNameRepeatValidatorDefaultMessageTemplate". It opens a
            // run of Repeat keys for index, primary key and foreign key.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "TableNameRepeatValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于IndexRepeatValidatorDefaultMessageTemplate
        /// </summary>
        public static string IndexRepeatValidatorDefaultMessageTemplate
        {
            // Resolves "MetadataValidation|IndexRepeatValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IndexRepeatValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于PrimaryKeyRepeatValidator 
        /// </summary>
        public static string PrimaryKeyRepeatValidatorDefaultMessageTemplate
        {
            // Fetches "MetadataValidation|PrimaryKeyRepeatValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PrimaryKeyRepeatValidatorDefaultMessageTemplate"); }
        }


        /// <summary>
        /// 特定键值用于ForeignKeyRepeatValidator 
        /// </summary>
        public static string ForeignKeyRepeatValidatorDefaultMessageTemplate
        {
            // Looks up "MetadataValidation|ForeignKeyRepeatValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ForeignKeyRepeatValidatorDefaultMessageTemplate"); }
        }



        /// <summary>
        /// 特定键值用于IndexNameStartsWithValidator 
        /// </summary>
        public static string IndexNameStartsWithValidatorDefaultMessageTemplate
        {
            // Reads "MetadataValidation|IndexNameStartsWithValidatorDefaultMessageTemplate". It
            // starts the StartsWith keys that parallel the Repeat keys above.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "IndexNameStartsWithValidatorDefaultMessageTemplate"); }
        }
        /// <summary>
        /// 特定键值用于PrimaryKeyNameStartsWithValidator 
        /// </summary>
        public static string PrimaryKeyNameStartsWithValidatorDefaultMessageTemplate
        {
            // Key: "MetadataValidation|PrimaryKeyNameStartsWithValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "PrimaryKeyNameStartsWithValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ForeignKeyNameStartsWithValidator 
        /// </summary>
        public static string ForeignKeyNameStartsWithValidatorDefaultMessageTemplate
        {
            // Resolves
            // "MetadataValidation|ForeignKeyNameStartsWithValidatorDefaultMessageTemplate".
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ForeignKeyNameStartsWithValidatorDefaultMessageTemplate"); }
        }

        /// <summary>
        /// 特定键值用于ManyEntityToTableFlagColumnValidator 
        /// </summary>
        public static string ManyEntityToTableFlagColumnValidatorDefaultMessageTemplate
        {
            // Fetches
            // "MetadataValidation|ManyEntityToTableFlagColumnValidatorDefaultMessageTemplate".
            // Like every getter here, it returns GetString's result without storing it.
            get { return VALRELIO.Runtime.Resources.ResourceBundleManager.GetString(Prefix + "ManyEntityToTableFlagColumnValidatorDefaultMessageTemplate"); }
        }

    }
}
