/*
 * Describes a property stored in a table column: column name, unicode and index flags, length and
 * scale, a default value, an optional calculation and a list of constraint rules, plus a get-only
 * owning entity, DbType and IsLob flag.
 */
using System;
using VALRELIO.Runtime.Metadata.Mapping;
using VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Model.Table;
namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    public interface IPersistentPropertyInfo : IPropertyInfo, IMetadataObject, IOwnerAware, IInheritSupport, IPropertyExpression
    {
        string ColumnName
        {
            get;
            set;
        }
        bool IsUnicode
        {
            get;
            set;
        }
        bool CreateIndex
        {
            get;
            set;
        }
        int Length
        {
            get;
            set;
        }
        int Scale
        {
            get;
            set;
        }
        /// <summary>
        /// FormulaValue carries ObsoleteAttribute, so any code that uses it compiles with a
        /// warning.
        /// </summary>
        [Obsolete]
        string FormulaValue
        {
            get;
            set;
        }
        string DefaultValue
        {
            get;
            set;
        }
        ICalculationInfo Calculation
        {
            get;
            set;
        }
        MetadataList<IConstraintRuleInfo> Rules
        {
            get;
        }
        /// <summary>
        /// This Entity hides IPropertyInfo.Entity with the narrower IPersistentEntityInfo type, so
        /// implementers must provide both members.
        /// </summary>
        IPersistentEntityInfo Entity
        {
            get;
        }
        DbType DbType
        {
            get;
        }
        bool IsLob
        {
            get;
        }
    }
}
