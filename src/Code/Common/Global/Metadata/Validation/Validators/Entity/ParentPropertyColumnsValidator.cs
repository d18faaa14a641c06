/*
 * For a non-abstract persistent entity that has a table, checks that the table has a column for
 * every persistent property inherited from all ancestor entities. It also checks for the
 * F_ENTITY_TYPE column when the entity lets subclasses use its table. Inherited properties are
 * gathered by recursing up the ParentEntity chain. Because DefaultMessageTemplate returns the
 * mutable _message, each check sets _message to the right resource template just before logging.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.Validation.Validators.Entity
{
    /// <summary>
    /// 父类属性映射字段缺失验证
    /// </summary>
    public class ParentPropertyColumnsValidator : AbstractMetadataValidator
    {
        /// <summary>
        /// Holds the template used for the next logged result and is shared by every call on this
        /// instance. Its value is only meaningful right after the assignment that comes before each
        /// log.
        /// </summary>
        private string _message { get; set; }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return _message;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // currentTarget is expected to be a persistent entity; the as-cast gives null for any
            // other type.
            IPersistentEntityInfo currentEntity = currentTarget as IPersistentEntityInfo;
            if (currentEntity.IsAbstracted) 
            {
                return;            
            }

            // The inherited properties are gathered before the table check, and only the
            // ancestors' properties are included, not the entity's own.
            IList<IPersistentPropertyInfo> parentProperties = GetAllParentProperty(currentEntity);
            IDataTableInfo currentTable = currentEntity.Table;
            if (currentTable == null) 
            { 
                return; 
            }
            MetadataList<IDataColumnInfo> tableColumns = currentTable.Columns;

            // An entity that allows subclasses to share its table needs the F_ENTITY_TYPE column
            // in that table.
            if (currentEntity.AllowSubUseMyTable && !tableColumns.ContainsKey("F_ENTITY_TYPE"))
            {
                _message = ValidatorsResources.UseParentTableColumnsValidatorDefaultMessageTemplate;
                // Arguments after the key are the table name and the missing column name.
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, currentTable.Name, "F_ENTITY_TYPE"), currentTarget, validationUri);
            }

            // Each missing inherited column is logged separately, so two absent columns produce
            // two results.
            foreach (IPersistentPropertyInfo parentProperty in parentProperties)
            {
                if (!tableColumns.ContainsKey(parentProperty.ColumnName))
                {
                    _message = ValidatorsResources.ParentPropertyColumnsValidatorDefaultMessageTemplate;
                    // Arguments after the key are the entity name, the inherited property name,
                    // its column name and the table name.
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, currentEntity.Name, parentProperty.Name, parentProperty.ColumnName, currentTable.Name), currentTarget, validationUri);
                }
            }
        }


        /// <summary>
        /// Returns the persistent properties ordered from the nearest parent up to the root, and an
        /// empty list for an entity without a parent.
        /// </summary>
        private IList<IPersistentPropertyInfo> GetAllParentProperty(IPersistentEntityInfo currentEntity)
        {
            IList<IPersistentPropertyInfo> lstProperties = new List<IPersistentPropertyInfo>();
            AddProperties(currentEntity,lstProperties);
            return lstProperties;
        }

        /// <summary>
        /// For example, with C extending B and B extending A, a call on C adds B's persistent
        /// properties and then A's, and the recursion stops when A has no parent. A property
        /// defined on more than one ancestor is added once for each.
        /// </summary>
        private void AddProperties(IPersistentEntityInfo currentEntity, IList<IPersistentPropertyInfo> resultList) 
        {
            IPersistentEntityInfo parent = currentEntity.ParentEntity;
            if (parent!=null) 
            {
                MetadataList<IPropertyInfo> parentProperties = parent.Properties;
                foreach (IPropertyInfo pro in parentProperties) 
                {
                    if (pro is IPersistentPropertyInfo) 
                    {
                        resultList.Add(pro as IPersistentPropertyInfo);
                    }
                }
                AddProperties(parent,resultList);
            }
        }
    }
}
